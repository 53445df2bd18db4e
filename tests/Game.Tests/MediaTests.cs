/*
 * Plays timed media through whole scenes: each test writes a start scene and the media files it
 * needs, then moves game time with Game.Wait, which runs round(seconds × 30) frames of 1/30 s, so
 * Wait(0.5f) is 15 frames. A click acts in the single frame Game.Click runs. Assertions read the
 * last frame's draws by texture or text, the cursor texture, the flags and the "Scene/room" name
 * from Util.GetCurrentRoom.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// Videos, voice-overs, splash screens, timed events, hubs, music.
public class MediaTests
{
	/// <summary>
	/// One subtitle a line: a minutes:seconds time, then the text shown from that time on.
	/// </summary>
	const string Subtitles = "0:00=Hello\n0:02=World\n";

	[Fact]
	public void VideosPlayWithSubtitlesSetTheirFlagsAndGoOnAtTheirEndOrOnSkip()
	{
		Game.Start(@"<Scene>
			<Room name='intro' video='intro' newRoom='after' flags='seen' />
			<Room name='after' />
			<Button x='300' y='150' width='40' height='40' video='intro' newScene='Other' />
		</Scene>", ("Resources/Videos/intro.ogv", Game.Blank), ("Resources/Videos/Subtitles/intro.txt", Subtitles),
			("Scenes/Other.mimd", "<Scene><Room name='first' /></Scene>"));
		Game.Wait(0.5f);
		// While a video plays, the current room is expected to read "video". The room's flags are
		// already set at the start, not at the end.
		Assert.Equal("video", Util.GetCurrentRoom());
		Assert.True(Game.Shows("Videos/intro"));
		Assert.True(Game.Shows("Buttons/Skip-Blanc-150x50"));
		Assert.True(Game.Shows("Hello"));
		Assert.True(FlagList.CheckFlag("seen"));
		Game.Wait(2f);
		Assert.True(Game.Shows("World"));
		// About 3.5 s in, the video is over and the room's newRoom has been followed.
		Game.Wait(1f);
		Assert.Equal("Start/after", Util.GetCurrentRoom());

		// 320,170 is the middle of the 40×40 button at 300,150. The skip button ends its video at
		// once and loads the scene Other.
		Game.Click(320, 170);
		Game.Wait(0.5f);
		Assert.True(Game.Shows("Videos/intro"));
		Game.Click("Buttons/Skip-Blanc-150x50");
		Assert.Equal("Other/first", Util.GetCurrentRoom());

		// A video started from code with no room to go to leaves the room unchanged once it ends.
		Util.PlayFrontVideo("intro");
		Game.Wait(0.5f);
		Assert.True(Game.Shows("Videos/intro"));
		Game.Wait(3f);
		Assert.Equal("Other/first", Util.GetCurrentRoom());
		Assert.False(Game.Shows("Videos/intro"));
	}

	[Fact]
	public void VoiceOversPlayWithSubtitlesAndBlockInputForTheirLength()
	{
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='300' y='150' width='40' height='40' audio='mex_5_v2c' />
			<Button x='400' y='150' width='40' height='40' newRoom='two' />
			<Room name='two' />
		</Scene>", ("Resources/Sounds/Subtitles/mex_5_v2c.txt", "0:00=Not here\n0:01=\n"));
		// The sound is not written here: it comes from the game's resources, which Game.Start
		// copies, and only its subtitles belong to the test.
		Game.Click(320, 170);
		Game.Wait(0.5f);
		Assert.Equal("Cursors/Blocked", Host.Cursor);
		Assert.True(Game.Shows("Not here"));
		// During the voice-over the cursor shows blocked, and a click on the other button is
		// ignored.
		Game.Click(420, 170);
		Assert.Equal("Start/title", Util.GetCurrentRoom());
		// About 1.17 s (35 frames) after the first click, the empty subtitle at 0:01 has taken the
		// text away.
		Game.Wait(0.6f);
		Assert.False(Game.Shows("Not here"));

		Game.Wait(1f);
		Assert.Equal("Cursors/Normal", Host.Cursor);
		Util.PlayVoiceOver("mex_5_v2c", true);
		Game.Wait(Game.Frame);
		Assert.Equal("Cursors/Blocked", Host.Cursor);
		Game.Wait(2.1f);
		Game.Click(420, 170);
		Assert.Equal("Start/two", Util.GetCurrentRoom());
	}

	[Fact]
	public void ASplashScreenFadesInAndOutThenGoesOn()
	{
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='300' y='150' width='40' height='40' newRoom='logo' />
			<SplashScreen name='logo' texture='Start/title.png' duration='2' newRoom='after' />
			<Room name='after' />
		</Scene>");
		// Times after the click: at about 0.23 s the picture is half faded in, at 1.03 s fully
		// shown, at 1.83 s half faded out, and by 2.13 s the next room has come.
		Game.Click(320, 170);
		Game.Wait(0.2f);
		Assert.InRange(Game.Find("Start/title.png").Alpha, 0.4f, 0.6f);
		Game.Wait(0.8f);
		Assert.Equal(1f, Game.Find("Start/title.png").Alpha);
		Game.Wait(0.8f);
		Assert.InRange(Game.Find("Start/title.png").Alpha, 0.4f, 0.6f);
		Game.Wait(0.3f);
		Assert.Equal("Start/after", Util.GetCurrentRoom());
	}

	[Fact]
	public void ATimedEventsBarRunsDownThenItActs()
	{
		Game.Start(@"<Scene>
			<Room name='title' />
			<TimedEvent time='2' flags='late' newRoom='two' />
			<Room name='two' />
		</Scene>");
		// The bar starts 345 pixels wide and is expected to be near half that after 1 s of 2.
		Assert.Equal(345, Game.Find("NavigationHelper/barre_temps").Rect.width);
		Game.Wait(1f);
		Assert.InRange(Game.Find("NavigationHelper/barre_temps").Rect.width, 180, 200);
		Assert.False(FlagList.CheckFlag("late"));
		Game.Wait(1f);
		Assert.True(FlagList.CheckFlag("late"));
		Assert.Equal("Start/two", Util.GetCurrentRoom());

		// Times are read with a dot wherever the game runs.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// French formatting writes decimals with a comma. Game.Start runs the first frame, so the
		// scene's 0.5 is read under that culture; finally restores the culture even if Start
		// throws.
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		try {
			Game.Start("<Scene><Room name='title' /><TimedEvent time='0.5' flags='soon' /></Scene>");
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
		Game.Wait(0.6f);
		Assert.True(FlagList.CheckFlag("soon"));
	}

	[Fact]
	public void AHubSendsThePlayerOnAsSoonAsItsFlagsAllow()
	{
		Game.Start(@"<Scene>
			<Room name='hub' />
			<Hub newRoom='next' prerequisites='ready' />
			<Button x='300' y='150' width='40' height='40' flags='ready' />
			<Room name='next' />
		</Scene>");
		Game.Wait(0.5f);
		Assert.Equal("Start/hub", Util.GetCurrentRoom());
		Game.Click(320, 170);
		Game.Wait(Game.Frame);
		Assert.Equal("Start/next", Util.GetCurrentRoom());
	}

	[Fact]
	public void TheScenesMusicPlaysAtTheOptionsVolumeAndPausesDuringAMinigame()
	{
		Game.Start(@"<Scene background='theme'>
			<Room name='title' />
			<Button x='300' y='150' width='40' height='40' newRoom='game' />
			<Minigame name='game' type='ExchangePuzzle' width='1' height='1' puzzlePath='Objects/tasse' puzzlePosX='300' puzzlePosY='150' newRoom='title' />
		</Scene>", ("Resources/BackgroundMusics/theme.wav", Game.Blank));
		AudioSource theme = Game.All<AudioSource>().Single(a => a.clip != null && a.clip.name == "BackgroundMusics/theme");
		// Game.Start reset the volume to 0.5, and one step up is expected to give the music 0.6.
		Config.IncreaseVolume();
		Game.Wait(2f);
		Assert.True(theme.isPlaying);
		Assert.Equal(0.6f, theme.volume, 3);

		Game.Click(320, 170);
		Game.Wait(Game.Frame);
		Assert.False(theme.isPlaying);
		Assert.Contains(Game.All<AudioSource>(), a => a.isPlaying && a.clip.name == "BackgroundMusics/minigame");
		// The only piece of the 1×1 puzzle lies under 320,170. One click wins and returns to
		// title, where the theme resumes.
		Game.Click(320, 170);
		Game.Wait(Game.Frame);
		Assert.Equal("Start/title", Util.GetCurrentRoom());
		Assert.True(theme.isPlaying);
		Assert.DoesNotContain(Game.All<AudioSource>(), a => a.isPlaying && a.clip.name == "BackgroundMusics/minigame");
	}
}
