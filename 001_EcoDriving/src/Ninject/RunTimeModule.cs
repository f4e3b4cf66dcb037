/*
 * Registers the runtime services as singletons, so both view models share one IEcoData and one
 * EcoDrivingConfiguration and see each other's setting changes.
 */
using GalaSoft.MvvmLight;
using EcoDriving.Model;
using EcoDriving.ViewModel;
using Ninject.Modules;

namespace EcoDriving.Ninject
{
    public class RunTimeModule:NinjectModule
    {
        public override void Load()
        {
            Bind<IEcoData>().To<EcoDataRunTime>().InSingletonScope();
            Bind<MainViewModel>().ToSelf().InSingletonScope();
            Bind<SettingsViewModel>().ToSelf().InSingletonScope();
            Bind<EcoDrivingConfiguration>().ToSelf().InSingletonScope();
        }
    }
}
