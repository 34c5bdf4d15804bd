using System.ServiceProcess;

namespace PayTimeAndroService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new PayTimeAndroService()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
