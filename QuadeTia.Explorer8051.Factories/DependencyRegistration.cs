/*
 * Builds one SimpleInjector container on first access and keeps it for the rest of the process.
 * The container maps the data-access repository interfaces and the service interfaces to their
 * concrete classes, each as a singleton. CommonServiceLocator reads the container through
 * DependencyContainer.
 */
namespace QuadeTia.Explorer8051.Factories
{
    using SimpleInjector;
    using QuadeTia.Explorer8051.Domain.DataAccess;
    using QuadeTia.Explorer8051.Domain.Services;
    using QuadeTia.Explorer8051.DALXmlResource.Repositories;
    using QuadeTia.Explorer8051.Services;
    internal static class DependencyRegistration
    {
        #region Properties
        private static Container _dependencyContainer;
        public static Container DependencyContainer
        {
            get
            {
                // The container is built only while the field is still null, so later reads return
                // the same container and therefore the same singleton instances.
                return _dependencyContainer ?? (_dependencyContainer = registerDependencies());
            }
        }
        #endregion

        #region Methods
        private static Container registerDependencies()
        {
            Container container = new Container();
            // Each Singleton registration yields one shared instance per container, and resolving
            // an unregistered type through GetInstance throws.
            container.Register<IResourcePathRepository, ResourcePathRepository>(Lifestyle.Singleton);
            container.Register<IInstructionRepository, InstructionRepository>(Lifestyle.Singleton);
            container.Register<IInterruptVectorRepository, InterruptVectorRepository>(Lifestyle.Singleton);
            container.Register<ISBitRespository, SBitRespository>(Lifestyle.Singleton);
            container.Register<ISFRRepository, SFRRepository>(Lifestyle.Singleton);
            container.Register<IInstructionSetService, InstructionSetService>(Lifestyle.Singleton);
            container.Register<IReportingService, ReportingService>(Lifestyle.Singleton);
            container.Register<IAlgorithmService, AlgorithmService>(Lifestyle.Singleton);
            return container;
        }
        #endregion

    }
}
