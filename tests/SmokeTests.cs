using Xunit;
namespace Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Host_runs()
        {
            string output = HostRun.Play("testgame", "frames 2;screen");
            Assert.Contains("> screen", output);
        }
    }
}
