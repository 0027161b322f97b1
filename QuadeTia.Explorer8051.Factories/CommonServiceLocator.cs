/*
 * Gives callers a static way to fetch a service from the shared container built in
 * DependencyRegistration.
 */
namespace QuadeTia.Explorer8051.Factories
{
    public static class CommonServiceLocator
    {
        [System.Diagnostics.DebuggerStepThrough]
        public static TService Resolve<TService>() where TService : class
        {
            return DependencyRegistration.DependencyContainer.GetInstance<TService>();
        }
    }
}
