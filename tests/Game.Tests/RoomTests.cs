/*
 * Plays scenes written as inline XML through clicks, pointer moves and waits. Each test then
 * checks what is drawn, the current room, the flags, the cursor, the save file, or whether the
 * host quit. Extra files such as other scenes, help pages or a blank video are passed to
 * Game.Start as path and content pairs. A click hits a button when it falls inside the button's
 * rectangle, so 30,170 hits a 40 by 40 button at 10,150.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Rooms, buttons, items, inventory, objectives, help, options, saves.
public class RoomTests
{
	[Fact]
	public void RoomsShowTheirBackgroundTheirVideoAndTheirElementsByFlags()
	{
		// The title room sets lit, so tasse, which needs lit, shows, and veste, which lit forbids,
		// does not. Chaussure stays until the button at 200,100 sets keys.
		Game.Start(@"<Scene>
			<Room name='title' flags='lit' />
			<BackgroundElement x='10' y='150' width='50' height='50' texture='Objects/tasse' prerequisites='lit' />
			<BackgroundElement x='100' y='150' width='50' height='50' texture='Objects/veste' forbidden='lit' />
			<BackgroundElement x='200' y='150' width='50' height='50' texture='Objects/chaussure' forbidden='keys' />
			<Button x='200' y='100' width='40' height='40' flags='keys' />
			<Button x='300' y='100' width='50' height='50' newRoom='cinema' />
			<Room name='cinema' loop='true' removeFlags='lit' />
		</Scene>", ("Resources/Start/cinema.ogv", Game.Blank));
		Game.Wait(Game.Frame);
		Assert.True(Game.Shows("Start/title"));
		Assert.True(FlagList.CheckFlag("lit"));
		Assert.True(Game.Shows("Objects/tasse"));
		Assert.False(Game.Shows("Objects/veste"));
		Assert.True(Game.Shows("Objects/chaussure"));
		Game.Click(220, 120);
		Game.Wait(Game.Frame);
		Assert.False(Game.Shows("Objects/chaussure"));

		// Going to cinema removes lit. Its video is a blank file, and four seconds pass before the
		// room and its playing movie are checked.
		Game.Click(320, 120);
		Game.Wait(4f);
		Assert.Equal("Start/cinema", Util.GetCurrentRoom());
		Assert.False(FlagList.CheckFlag("lit"));
		Assert.True(Game.Shows("Start/cinema"));
		Assert.True((Resources.Load("Start/cinema") as MovieTexture).isPlaying);
	}

	[Fact]
	public void ButtonsShowByTheirFlagsAndGoToARoomOrAScene()
	{
		// On hover, the first button shows tasse and the Left cursor and brings the left arrow
		// from half to full opacity. On click it sets opened and keys.
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='10' y='150' width='40' height='40' newRoom='two' flags='opened,keys' removeFlags='closed' cursor='Left' hoveringTexture='Objects/tasse' />
			<Button x='100' y='150' width='40' height='40' texture='Objects/veste' prerequisites='opened' />
			<Room name='two' />
			<Button x='10' y='100' width='40' height='40' newScene='Other' forbidden='opened' />
			<Button x='60' y='100' width='40' height='40' newScene='Other' atleastone='nothing,keys' />
		</Scene>", ("Scenes/Other.mimd", "<Scene><Room name='first' /></Scene>"));
		Assert.False(Game.Shows("Objects/veste"));
		Assert.Equal(0.5f, Game.Find("NavigationHelper/ArrowLeft").Alpha);
		Host.Move(30, 170);
		Game.Wait(Game.Frame);
		Assert.Equal(1f, Game.Find("NavigationHelper/ArrowLeft").Alpha);
		Assert.True(Game.Shows("Objects/tasse"));
		Assert.Equal("Cursors/ArrowLeft", Host.Cursor);

		Game.Click(30, 170);
		Game.Wait(Game.Frame);
		Assert.Equal("Start/two", Util.GetCurrentRoom());
		Assert.True(FlagList.CheckFlag("opened"));
		Assert.True(FlagList.CheckFlag(FlagList.FLAG_ITEM_KEYS));
		// In room two, opened hides the Other button at 10,100. The one at 60,100 shows because
		// keys satisfies atleastone, and clicking it loads Other without any wait.
		Assert.False(Game.HasButtonAt(10, 100));
		Game.Click(80, 120);
		Assert.Equal("Other/first", Util.GetCurrentRoom());

		// On a screen twice as large the arrows are twice as large, however often its parameters are worked out.
		UnityEngine.Screen.width = 1448;
		UnityEngine.Screen.height = 810;
		Config.CalculateScreenParameters();
		Config.CalculateScreenParameters();
		// Start is reloaded so the arrow is measured as built after the new parameters.
		Util.ChangeScene("Start");
		Game.Wait(Game.Frame);
		Assert.Equal(60, Game.Find("NavigationHelper/ArrowLeft").Rect.width);
	}

	[Fact]
	public void PickingUpAnItemShowsAPopUpThatHoldsTheRoomUntilOk()
	{
		// The test expects a popup for the keys, which have a texture, and none for the map, which
		// has none.
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='10' y='150' width='40' height='40' items='keys' texture='Objects/inv_keys-50x50' />
			<Button x='100' y='150' width='40' height='40' newRoom='two' />
			<Button x='200' y='150' width='40' height='40' items='map' />
		</Scene>");
		Game.Click(30, 170);
		Game.Wait(Game.Frame);
		Assert.True(FlagList.CheckFlag(FlagList.FLAG_ITEM_KEYS));
		Assert.True(Game.Shows("You found your keys."));
		Assert.True(Game.Shows("Buttons/Item_pickedUp"));
		// While the popup is up, the room's other buttons can't be hit until ok is clicked.
		Assert.False(Game.HasButtonAt(100, 150));

		Game.Click("ok");
		Game.Wait(Game.Frame);
		Assert.False(Game.Shows("You found your keys."));
		Assert.True(Game.HasButtonAt(100, 150));
		Assert.False(Game.HasButtonAt(10, 150));

		Game.Click(220, 170);
		Game.Wait(Game.Frame);
		Assert.True(FlagList.CheckFlag(FlagList.FLAG_ITEM_MAP));
		Assert.False(Game.HasButtonAt(200, 150));
		Assert.False(Game.Shows("Buttons/Item_pickedUp"));
		Assert.True(Game.HasButtonAt(100, 150));

		// A pick-up button can also be built in code on the scene manager object: room name, then
		// rectangle, then item flag. It then draws Objects/ followed by the flag name.
		PickupItemButton wallet = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(PickupItemButton)) as PickupItemButton;
		wallet.SetRoomName("Start/title");
		wallet.Settings(300, 150, 40, 40);
		wallet.SetFlag(new[] { FlagList.FLAG_ITEM_WALLET });
		Game.Wait(Game.Frame);
		Assert.True(Game.Shows("Objects/" + FlagList.FLAG_ITEM_WALLET));
	}

	[Fact]
	public void AnItemUsedInItsRoomRunsTheInteractionAndElsewhereTheVoiceOver()
	{
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='10' y='150' width='40' height='40' items='keys' />
			<ItemInteraction item='keys' flags='door_open' newRoom='two' />
			<Room name='two' />
		</Scene>");
		Game.Click(30, 170);
		Game.Wait(Game.Frame);
		Game.Click("ok");
		Game.Wait(Game.Frame);
		// In title, where an ItemInteraction for keys exists, using the keys sets door_open and
		// moves to room two.
		Game.Click("Objects/" + FlagList.FLAG_ITEM_KEYS);
		Game.Wait(0.1f);
		Assert.True(FlagList.CheckFlag("door_open"));
		Assert.Equal("Start/two", Util.GetCurrentRoom());

		// Room two has no interaction for keys, so the cursor turns Blocked while a voice-over
		// plays, and it is Normal again after 2.1 seconds.
		Game.Click("Objects/" + FlagList.FLAG_ITEM_KEYS);
		Game.Wait(Game.Frame);
		Assert.Equal("Cursors/Blocked", Host.Cursor);
		Assert.Contains(Game.All<AudioSource>(), a => a.isPlaying && a.clip.name == "Sounds/mex_5_v2c");
		Game.Wait(2.1f);
		Assert.Equal("Cursors/Normal", Host.Cursor);
	}

	[Fact]
	public void ObjectivesShowByFlags()
	{
		Game.Start(@"<Scene>
			<Room name='title' />
			<Objective text='Find the keys' forbidden='keys' />
			<Objective text='Open the door' prerequisites='keys' />
			<Button x='10' y='150' width='40' height='40' items='keys' />
		</Scene>");
		Assert.True(Game.Shows("Find the keys"));
		Assert.False(Game.Shows("Open the door"));
		Game.Click(30, 170);
		Game.Wait(Game.Frame);
		Assert.True(Game.Shows("Open the door"));
		Assert.False(Game.Shows("Find the keys"));
	}

	[Fact]
	public void TheRossButtonSlidesTheHelpInAndItsCloseAreaOut()
	{
		// The second help page needs a flag that is never set, so only page1 is expected.
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='10' y='150' width='40' height='40' newRoom='two' />
			<Room name='two' displayHelp='0' />
		</Scene>", ("Scenes/HelpPages.mimd", "<HelpPages><Help name='page1' /><Help name='page2' prerequisites='never' /></HelpPages>"),
			("Resources/Help/page2.png", Game.Blank));
		Host.Move(80, 380);
		Game.Wait(Game.Frame);
		Assert.True(Game.Shows("Inventory/hud_ross_hover"));
		Game.Click("Inventory/hud_ross_hover");
		Game.Wait(1f);
		// After a second of sliding, page1 sits at x 474 when shown and at 974 when hidden. The
		// button at 10,150 can't be hit while the help is in.
		Assert.Equal(474, Game.Find("Help/page1").Rect.x);
		Assert.False(Game.Shows("Help/page2"));
		Assert.False(Game.HasButtonAt(10, 150));

		Game.Click(640, 350);
		Game.Wait(1f);
		Assert.Equal(974, Game.Find("Help/page1").Rect.x);
		// Entering room two, through its displayHelp, slides page1 in again.
		Game.Click(30, 170);
		Game.Wait(1f);
		Assert.Equal(474, Game.Find("Help/page1").Rect.x);
	}

	[Fact]
	public void TheOptionsScreenSetsTheVolumeAndFullScreenReturnsAndQuits()
	{
		Game.Start("<Scene><Room name='title' /><OptionButton x='600' y='100' width='40' height='40' cursor='Hand' /></Scene>");
		Host.Move(620, 120);
		Game.Wait(Game.Frame);
		Assert.Equal("Cursors/Hand", Host.Cursor);
		Host.Move(500, 300);
		Game.Wait(Game.Frame);
		// The HUD options image shows only while the pointer is near 40,20.
		Assert.False(Game.Shows("Buttons/Option-Blanc-150x50"));
		Host.Move(40, 20);
		Game.Wait(Game.Frame);
		Game.Click("Buttons/Option-Blanc-150x50");
		Game.Wait(Game.Frame);
		Assert.Equal("OptionScreen", Util.GetCurrentRoom());
		Assert.Equal(221, Game.Find("Options/option_check").Rect.x);

		// Volume n/10 shows the nth mark, and only that one, up to full volume and down to the lowest.
		void Mark(int level) => Assert.Equal(new float[] { 207 + 29 * (level - 1) },
			Host.Draws.Where(d => d.Text == "Options/volume_check").Select(d => d.Rect.x));
		// Each click at 505,213 raises the volume one step: level 5 puts the mark at 207+29*4 =
		// 323 and level 10 at 468. The next loop's Mark(10) shows that the extra click at 10
		// changes nothing.
		for (int level = 5; level <= 10; level++) {
			Mark(level);
			Game.Click(505, 213);
			Game.Wait(Game.Frame);
		}
		// Each click at 215,213 lowers it one step, down to 207 at level 1. The final Mark(1)
		// shows that a further click keeps the lowest level.
		for (int level = 10; level >= 1; level--) {
			Mark(level);
			Game.Click(215, 213);
			Game.Wait(Game.Frame);
		}
		Mark(1);
		// This moves the display check mark from 221 to 383 and leaves the game windowed.
		Game.Click(395, 138);
		Game.Wait(Game.Frame);
		Assert.Equal(383, Game.Find("Options/option_check").Rect.x);
		Assert.False(UnityEngine.Screen.fullScreen);

		Host.Move(262, 270);
		Game.Wait(Game.Frame);
		Assert.Equal("Cursors/Hand", Host.Cursor);
		Game.Click(262, 270);
		Assert.Equal("Start/title", Util.GetCurrentRoom());
		Game.Click(40, 20);
		Game.Click(440, 275);
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void PlayContinuesFromTheAutosaveAndTheSaveCanBeDeleted()
	{
		// With no save yet, Play goes to Intro. The room saved has autosave, and its button leads
		// back to Start.
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='10' y='150' width='40' height='40' PlayButton='Intro' />
			<DeleteSaveButton x='100' y='150' width='40' height='40' popUpTexture='Buttons/Item_pickedUp' popUpX='112' popUpY='102' popUpWidth='500' popUpHeight='200'
				ConfirmX='150' ConfirmY='250' ConfirmWidth='50' ConfirmHeight='30' CancelX='300' CancelY='250' CancelWidth='50' CancelHeight='30' />
			<Button x='200' y='150' width='40' height='40' ExitButton='true' />
		</Scene>", ("Scenes/Intro.mimd", "<Scene><Room name='a' /><Button x='10' y='150' width='40' height='40' newScene='Game' /></Scene>"),
			("Scenes/Game.mimd", @"<Scene>
				<Room name='first' flags='visited' />
				<Button x='10' y='150' width='40' height='40' newRoom='saved' />
				<Room name='saved' autosave='true' />
				<Button x='10' y='150' width='40' height='40' newScene='Start' />
			</Scene>"));
		Game.Click(30, 170);
		Assert.Equal("Intro/a", Util.GetCurrentRoom());
		Game.Click(30, 170);
		Game.Click(30, 170);
		Game.Wait(Game.Frame);
		// Once saved has been entered, the file holds the visited flag and Game as the current
		// scene. Play from Start then resumes in Game's first room.
		string save = File.ReadAllText("Assets/Scenes/save.mims");
		Assert.Contains("<Flag name='visited' />", save);
		Assert.Contains("<Position current='Game' />", save);
		Game.Click(30, 170);
		Game.Click(30, 170);
		Assert.Equal("Game/first", Util.GetCurrentRoom());

		Util.ChangeScene("Start");
		// The popup hides the Play button. 325,265 lies in Cancel's 300..350 by 250..280
		// rectangle, so the file remains.
		Game.Click(120, 170);
		Game.Wait(Game.Frame);
		Assert.True(Game.Shows("Buttons/Item_pickedUp"));
		Assert.False(Game.HasButtonAt(10, 150));
		Game.Click(325, 265);
		Game.Wait(Game.Frame);
		Assert.True(File.Exists("Assets/Scenes/save.mims"));
		Assert.True(Game.HasButtonAt(10, 150));
		Game.Click(120, 170);
		// 175,265 lies in Confirm's 150..200 by 250..280 rectangle, and the save file is gone at
		// once.
		Game.Click(175, 265);
		Assert.False(File.Exists("Assets/Scenes/save.mims"));
		Game.Click(220, 170);
		Assert.True(Host.HasQuit);
	}
}
