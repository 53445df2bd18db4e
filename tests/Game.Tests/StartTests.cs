/*
 * Checks the state right after start: the default room, the HUD, the options button, one help
 * popup for each help page and the normal cursor.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartShowsTheFirstRoomWithTheHudAndTheOptionsButton()
	{
		// Title is chosen over hall, which is listed first, because title is marked default.
		Game.Start(@"<Scene displayInventory='true' displayOption='true'>
			<Room name='hall' />
			<Room name='title' default='true' />
		</Scene>", ("Scenes/HelpPages.mimd", "<HelpPages><Help name='page1' /><Help name='page2' /></HelpPages>"));
		Host.Move(40, 20);
		Game.Wait(Game.Frame);

		Assert.Equal("Start/title", Util.GetCurrentRoom());
		Assert.True(Game.Shows("Start/title"));
		Assert.True(Game.Shows("Inventory/hud_bg"));
		Assert.True(Game.Shows("Inventory/hud_ross"));
		Assert.True(Game.Shows("Buttons/Option-Blanc-150x50"));
		Assert.Equal(2, Game.All<HelpPopUp>().Length);
		Assert.Equal("Cursors/Normal", Host.Cursor);
	}
}
