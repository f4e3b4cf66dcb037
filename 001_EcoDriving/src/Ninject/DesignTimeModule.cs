/*
 * Ninject design-time bindings: IEcoData resolves to the fixed-value EcoDataDesignTime, and every
 * binding is a singleton, so consumers share one instance of each.
 */
using EcoDriving.Model;
using EcoDriving.ViewModel;
using Ninject.Modules;

namespace EcoDriving.Ninject
{
    public class DesignTimeModule : NinjectModule
    {
        public override void Load()
        {
            Bind<IEcoData>().To<EcoDataDesignTime>().InSingletonScope();
            Bind<MainViewModel>().ToSelf().InSingletonScope();
            Bind<SettingsViewModel>().ToSelf().InSingletonScope();
            Bind<EcoDrivingConfiguration>().ToSelf().InSingletonScope();
        }
    }
}
