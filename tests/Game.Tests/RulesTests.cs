/*
 * Checks the flag rules scenes rest on: how conditions show elements, that a room's flags can be
 * removed after entry, and how the pick-up text is built.
 */
using UnityEngine;
using Xunit;

// The rules that the scenes rest on: conditions on flags, a room's flags, the pick-up text.
public class RulesTests
{
	[Fact]
	public void ConditionsShowAnElementOnlyWhenItsFlagsAllow()
	{
		// Prerequisites need every flag, forbidden hides on any, missing hides only once all are
		// set, and atleastone needs any. With only a set, veste hides and cigarette shows, and
		// chaussure stays until b joins.
		Game.Start(@"<Scene>
			<Room name='title' />
			<BackgroundElement x='0' y='100' width='10' height='10' texture='Objects/tasse' prerequisites='a,b' />
			<BackgroundElement x='0' y='100' width='10' height='10' texture='Objects/veste' forbidden='a,b' />
			<BackgroundElement x='0' y='100' width='10' height='10' texture='Objects/chaussure' missing='a,b' />
			<BackgroundElement x='0' y='100' width='10' height='10' texture='Objects/cigarette' atleastone='a,b' />
		</Scene>");
		Assert.False(Game.Shows("Objects/tasse"));
		Assert.True(Game.Shows("Objects/veste"));
		Assert.True(Game.Shows("Objects/chaussure"));
		Assert.False(Game.Shows("Objects/cigarette"));

		Util.AddFlag("a");
		Game.Wait(Game.Frame);
		Assert.False(Game.Shows("Objects/tasse"));
		Assert.False(Game.Shows("Objects/veste"));
		Assert.True(Game.Shows("Objects/chaussure"));
		Assert.True(Game.Shows("Objects/cigarette"));

		Util.AddFlag("b");
		Game.Wait(Game.Frame);
		Assert.True(Game.Shows("Objects/tasse"));
		Assert.False(Game.Shows("Objects/chaussure"));
	}

	[Fact]
	public void ARoomSetsItsFlagsOnceSoThatAButtonCanTakeThemBack()
	{
		Game.Start(@"<Scene>
			<Room name='title' flags='lit' />
			<Button x='300' y='150' width='40' height='40' removeFlags='lit' />
		</Scene>");
		Assert.True(FlagList.CheckFlag("lit"));
		Game.Click(320, 170);
		// Half a second later lit is still gone, so the room does not set it again.
		Game.Wait(0.5f);
		Assert.False(FlagList.CheckFlag("lit"));
	}

	[Fact]
	public void ThePickUpTextNamesEveryItemFound()
	{
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='300' y='150' width='40' height='40' items='wallet,keys,cellphone' />
		</Scene>");
		// The text names each item as your plus the item, separated by commas and ending in a full
		// stop.
		Game.Click(320, 170);
		Game.Wait(Game.Frame);
		Assert.True(Game.Shows("You found your wallet, your keys, your cellphone."));
		Assert.True(FlagList.CheckFlag(FlagList.FLAG_ITEM_WALLET));
	}
}
