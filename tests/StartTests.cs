/*
 * Loading the logos scene must move on to the main scene by itself within the 20-second limit
 * given to Until.
 */
using Example;
using StandIn;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void LogosLeadToTheMainScene()
        {
            using (var play = new Play())
            {
                Engine.LoadScene(Scenes.Logos);
                Assert.Equal(Scenes.Logos, Engine.SceneName);
                Assert.True(play.Until(() => Engine.SceneName == Scenes.Main, 20f), play.Log.ToString());
            }
        }
    }
}
