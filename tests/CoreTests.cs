using QuadeTia.Explorer8051.Domain.Services;
using QuadeTia.Explorer8051.Factories;
using Xunit;

namespace QuadeTia.Explorer8051.Tests
{
    public class CoreTests
    {
        [Fact]
        public void Smoke()
        {
            Assert.NotNull(CommonServiceLocator.Resolve<IAlgorithmService>());
        }
    }
}
