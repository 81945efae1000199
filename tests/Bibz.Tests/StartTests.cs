/*
 * Passes Harness.Run a check that advances five frames, then asserts the main menu state, 27
 * levels and a ready save device.
 */
using Xunit;

namespace Bibz.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameStartsAndDrawsTheMainMenu()
        {
            Harness.Run(h =>
            {
                h.Frames(5);
                Assert.Equal(Menu.menuState.menu, h.Menu.state);
                Assert.Equal(27, h.Levels.Count);
                Assert.True(Global.SaveDevice.IsReady);
            });
        }
    }
}
