/*
 * Builds the circuit background image path by appending a fixed relative path to the application
 * base directory, with nothing cached for Dispose to release.
 */
using System;
using QuadeTia.Explorer8051.Domain.DataAccess;

namespace QuadeTia.Explorer8051.DALXmlResource.Repositories
{
    public class ResourcePathRepository : IResourcePathRepository, IDisposable
    {
        public string GetCircuitBackgroundImagePath()
        {
            return AppDomain.CurrentDomain.BaseDirectory + @"\Resources\circuitback4html.jpg";
        }

        public void Dispose()
        {
        }
    }
}
