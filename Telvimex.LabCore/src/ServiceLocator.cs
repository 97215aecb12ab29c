namespace Telvimex.LabCore
{
    /// <summary>
    /// The application's service locator, for code that is not built by the container. The
    /// service container sets it when it is created.
    /// </summary>
    public static class ServiceLocator
    {
        private static IServiceLocator current;

        public static IServiceLocator Current
        {
            get { return current; }
        }

        public static void SetLocator(IServiceLocator locator)
        {
            current = locator;
        }
    }
}
