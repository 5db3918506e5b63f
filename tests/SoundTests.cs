/*
 * Checks that SoundFactory.Play succeeds for a shipped effect, also under a padded upper-case
 * name, and fails for an unknown file.
 */
using Misadex.ConsoleMvp.Globals;
using Xunit;

namespace Misadex.ConsoleMvp.Tests
{
    public class SoundTests
    {
        [Fact]
        public void PlaysTheShippedEffects()
        {
            Assert.True(SoundFactory.Play(Sfx.MagicChime01));
            Assert.True(SoundFactory.Play(" Magic-Chime-01.WAV "));
            Assert.False(SoundFactory.Play("none.wav"));
        }
    }
}
