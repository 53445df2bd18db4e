/*
 * Checks that the notebook takes the place of the current room and hides the HUD and the
 * objective, and that its back button brings all three back.
 */
using UnityEngine;
using Xunit;

// The notebook.
public class NotebookTests
{
	[Fact]
	public void TheNotebookOpensOverTheRoomAndItsBackButtonReturnsToIt()
	{
		Game.Start(@"<Scene>
			<Room name='title' />
			<Objective text='Read the notebook' />
		</Scene>");
		Util.DisplayNotebook();
		Game.Wait(0.1f);
		Assert.Equal(Util.NOTEBOOK_ROOMNAME, Util.GetCurrentRoom());
		Assert.True(Game.Shows("Carnet/carnet_loop"));
		Assert.True(Game.Shows("Carnet/page1"));
		Assert.False(Game.Shows("Inventory/hud_bg"));
		Assert.False(Game.Shows("Read the notebook"));

		Game.Click("Buttons/btn_back");
		// One frame after the back click, the room is title again.
		Game.Wait(Game.Frame);
		Assert.Equal("Start/title", Util.GetCurrentRoom());
		Assert.True(Game.Shows("Inventory/hud_bg"));
		Assert.True(Game.Shows("Read the notebook"));
		Assert.False(Game.Shows("Carnet/page1"));
	}
}
