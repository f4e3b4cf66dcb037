using GalaSoft.MvvmLight;
using EcoDriving.Model;
using EcoDriving.ViewModel;
using Ninject.Modules;

namespace EcoDriving.Ninject
{
    public class DesignTimeModule:NinjectModule
    {
        public override void Load()
        {
            // Mirrors the run-time bindings except for the design-time data source, so view models
            // resolve the same way in the designer.
            Bind<IEcoData>().To<EcoDataDesignTime>().InSingletonScope();
            Bind<MainViewModel>().ToSelf().InSingletonScope();
            Bind<SettingsViewModel>().ToSelf().InSingletonScope();
            Bind<EcoDrivingConfiguration>().ToSelf().InSingletonScope();
        }
    }
}
