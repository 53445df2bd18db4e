/*
 * Plays each kind of minigame to its end by clicking its pieces, then checks what winning does:
 * flags, next room, score and save. ClickPiece clicks a piece's middle, and Solve finds the clicks
 * for a sliding puzzle. Game.Picture gives each 20-pixel cell its own colour, so a piece's first
 * pixel tells which cell it shows. Random.seed is fixed where a shuffle must repeat.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Hidden objects, exchange puzzle, sliding puzzle, pairs, and what every minigame does.
public class MinigameTests
{
	static void ClickPiece(Button piece)
	{
		Game.Click(piece.getX() + piece.getWidth() / 2, piece.getY() + piece.getHeight() / 2);
	}

	[Fact]
	public void HiddenObjectsFoundGetACheckMarkAndStarsAndEnoughOfThemWin()
	{
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='300' y='150' width='40' height='40' newRoom='hunt' />
			<Minigame name='hunt' type='HiddenObject' maxObject='2' minToWin='2' displayNames='true' flags='found_all' newRoom='done' />
			<HiddenObject x='100' y='150' width='40' height='40' texture='Objects/tasse' mandatory='true' objectName='Key' />
			<HiddenObject x='300' y='150' width='40' height='40' texture='Objects/tasse' objectName='Cup' />
			<HiddenObject x='400' y='150' width='40' height='40' texture='Objects/veste' objectName='Hat' />
			<Room name='done' autosave='true' />
		</Scene>");
		Assert.False(Game.Shows("Objects left : "));
		Game.Click(320, 170);
		Game.Wait(0.2f);
		Assert.True(Game.Shows("Objects left : "));
		// Key is mandatory, so it is always listed. maxObject 2 leaves room for only one of Cup
		// and Hat, chosen at random, so the test reads from the screen which one it is.
		Assert.True(Game.Shows("Key"));
		string other = Game.Shows("Cup") ? "Cup" : "Hat";
		Assert.False(Game.Shows(other == "Cup" ? "Hat" : "Cup"));

		// 120,170 is the middle of Key's 40×40 area at 100,150.
		Game.Click(120, 170);
		Game.Wait(Game.Frame);
		Assert.True(Game.Shows("Minigames/check"));
		Assert.True(Game.Shows("Particles/star"));
		Assert.False(Game.Shows("Key"));
		Game.Click(other == "Cup" ? 320 : 420, 170);
		Game.Wait(1f);
		Assert.Equal("Start/done", Util.GetCurrentRoom());
		Assert.True(FlagList.CheckFlag("found_all"));
		Assert.Equal(9, Util.GetGlobalScore());
	}

	[Fact]
	public void TheExchangePuzzleSwapsTwoClickedPiecesAndWinsInOrder()
	{
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='300' y='150' width='40' height='40' newRoom='puzzle' />
			<Minigame name='puzzle' type='ExchangePuzzle' width='2' height='2' puzzlePath='Puzzles/picture' puzzlePosX='300' puzzlePosY='150' newRoom='title' />
		</Scene>", ("Resources/Puzzles/picture.png", Game.Picture(2, 2)));
		UnityEngine.Random.seed = 1;
		Game.Click(320, 170);
		Game.Wait(0.1f);
		ExchangePuzzlePiece[] pieces = Game.All<ExchangePuzzlePiece>();
		Assert.Equal(4, pieces.Length);
		// A selection sort by swaps: for each place whose piece does not hold the k-th smallest
		// id, the test clicks that piece and then the piece holding the id. pieces[k] is expected
		// to take that id while keeping its place.
		int[] order = pieces.Select(p => p.GetId()).OrderBy(id => id).ToArray();
		for (int k = 0; k < pieces.Length; k++) {
			if (pieces[k].GetId() != order[k]) {
				Assert.Equal("Start/puzzle", Util.GetCurrentRoom());
				ClickPiece(pieces[k]);
				ClickPiece(pieces.First(p => p.GetId() == order[k]));
			}
		}
		Game.Wait(Game.Frame);

		Assert.Equal("Start/title", Util.GetCurrentRoom());
		// The second column is expected at x 321 and the second row at y 171.
		ExchangePuzzlePiece topRight = pieces.Single(p => p.getX() == 321 && p.getY() == 150);
		ExchangePuzzlePiece bottomLeft = pieces.Single(p => p.getX() == 300 && p.getY() == 171);
		// Picture(2, 2) colours the top-right cell (50, 0, 0) and the bottom-left cell (0, 50, 0).
		// So once solved, each piece's texture is its own cell.
		Assert.Equal(50 / 255f, topRight.getTexture2D().GetPixels()[0].r, 3);
		Assert.Equal(0f, topRight.getTexture2D().GetPixels()[0].g, 3);
		Assert.Equal(50 / 255f, bottomLeft.getTexture2D().GetPixels()[0].g, 3);
	}

	// The clicks that put the ids in order, the empty piece sliding between neighbours.
	static List<int> Solve(int[] ids, int empty, int width)
	{
		// Breadth-first search over arrangements, keyed by the ids joined with commas. seen maps
		// each arrangement to the one it came from and the place clicked, so the first sorted
		// arrangement found needs the fewest clicks. Returns null if no sorted arrangement can be
		// reached.
		Dictionary<string, (string from, int click)> seen = new Dictionary<string, (string, int)>();
		Queue<(int[] ids, int empty)> queue = new Queue<(int[], int)>();
		string start = string.Join(",", ids);
		seen[start] = (null, -1);
		queue.Enqueue((ids, empty));
		while (queue.Count > 0) {
			(int[] state, int e) = queue.Dequeue();
			string key = string.Join(",", state);
			if (state.SequenceEqual(state.OrderBy(i => i))) {
				List<int> clicks = new List<int>();
				// Walks back to the start, whose from is null, inserting each click at the front
				// so the clicks come out in play order.
				for (; seen[key].from != null; key = seen[key].from) {
					clicks.Insert(0, seen[key].click);
				}
				return clicks;
			}
			// Clicking place p moves the empty piece there. Above and below fall out of range at
			// the edges. Left and right become -1 at the first and last column, so a move never
			// wraps to another row. With e 7 and width 4 this gives 3, 11, 6 and -1, so only 3 and
			// 6 remain.
			foreach (int p in new[] { e - width, e + width, e % width > 0 ? e - 1 : -1, e % width < width - 1 ? e + 1 : -1 }) {
				if (p >= 0 && p < state.Length) {
					int[] next = (int[])state.Clone();
					(next[p], next[e]) = (next[e], next[p]);
					// TryAdd keeps the first path found to each arrangement, which is the
					// shortest, and queues that arrangement only once.
					if (seen.TryAdd(string.Join(",", next), (key, p))) {
						queue.Enqueue((next, p));
					}
				}
			}
		}
		return null;
	}

	[Fact]
	public void TheSlidingPuzzleMovesPiecesNextToTheEmptyOneAndWinsInOrder()
	{
		Game.Start(@"<Scene>
			<Room name='title' flags='x' />
			<Button x='300' y='150' width='40' height='40' newRoom='puzzle' />
			<Minigame name='puzzle' type='TaquetPuzzle' width='4' height='2' puzzlePath='Puzzles/picture' puzzlePosX='300' puzzlePosY='150'
				flags='won' removeFlags='x' newRoom='title' />
		</Scene>", ("Resources/Puzzles/picture.png", Game.Picture(4, 2)));
		Game.Click(320, 170);
		Game.Wait(0.1f);
		TaquetPuzzlePiece[] pieces = Game.All<TaquetPuzzlePiece>();
		Assert.Equal((300, 150), (pieces[0].getX(), pieces[0].getY()));
		// With the empty piece at place 7, only its neighbours 3 and 6 can move, the same pair
		// Solve's rule gives.
		Assert.Equal(new[] { 3, 6 }, Enumerable.Range(0, 8).Where(i => pieces[i].GetIsMovable()));
		// The picture's second row has green 50, but the piece at place 7 is expected to have
		// green 0.
		Assert.Equal(0f, pieces[7].getTexture2D().GetPixels()[0].g);

		// The order of pieces is taken as the order of places, so each click index names
		// pieces[p].
		List<int> clicks = Solve(pieces.Select(p => p.GetId()).ToArray(), 7, 4);
		foreach (int p in clicks) {
			Assert.Equal("Start/puzzle", Util.GetCurrentRoom());
			ClickPiece(pieces[p]);
		}
		Game.Wait(Game.Frame);
		Assert.Equal("Start/title", Util.GetCurrentRoom());
		Assert.True(FlagList.CheckFlag("won"));
		Assert.False(FlagList.CheckFlag("x"));

		// Every mix can be won: on 2x2, the empty piece going round the square 3 times passes every arrangement it can reach.
		for (int seed = 0; seed < 8; seed++) {
			Game.Start(@"<Scene>
				<Room name='title' />
				<Button x='300' y='150' width='40' height='40' newRoom='puzzle' />
				<Minigame name='puzzle' type='TaquetPuzzle' width='2' height='2' puzzlePath='Puzzles/picture' puzzlePosX='300' puzzlePosY='100' newRoom='title' />
			</Scene>", ("Resources/Puzzles/picture.png", Game.Picture(2, 2)));
			UnityEngine.Random.seed = seed;
			Game.Click(320, 170);
			Game.Wait(0.1f);
			pieces = Game.All<TaquetPuzzlePiece>();
			// If the empty piece starts at 3, the clicks 1, 0, 2, 3 each pick a neighbour of it,
			// taking it round the square. The loop stops as soon as the room changes.
			for (int slide = 0; slide < 12 && Util.GetCurrentRoom() == "Start/puzzle"; slide++) {
				ClickPiece(pieces[new[] { 1, 0, 2, 3 }[slide % 4]]);
				Game.Wait(Game.Frame);
			}
			Assert.Equal("Start/title", Util.GetCurrentRoom());
		}
	}

	[Fact]
	public void PairsOfEqualCardsStayFoundDifferentOnesTurnBackAndAllFoundWins()
	{
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='300' y='150' width='40' height='40' newRoom='pairs' />
			<Minigame name='pairs' type='PairPuzzle' numberofpairs='2' cardsList='a,b,c' back='dos' mandatory='m'
				x='200' y='100' width='400' height='200' flags='paired' video='intro' newRoom='done' />
			<Room name='done' />
		</Scene>", ("Resources/Minigames/dos.png", Game.Blank), ("Resources/Minigames/m.png", Game.Blank),
			("Resources/Minigames/a.png", Game.Blank), ("Resources/Minigames/b.png", Game.Blank),
			("Resources/Minigames/c.png", Game.Blank), ("Resources/Videos/intro.ogv", Game.Blank));
		Game.Click(320, 170);
		Game.Wait(0.1f);
		PairCard[] cards = Game.All<PairCard>();
		Assert.Equal(4, cards.Length);
		Assert.Single(cards.Select(c => c.getY()).Distinct());
		Assert.Equal(4, Host.Draws.Count(d => d.Text == "Minigames/dos"));
		// Value 0 marks the mandatory card's pair, and 1 the pair drawn from cardsList.
		PairCard[] mandatory = cards.Where(c => c.GetValue() == 0).ToArray();
		PairCard[] drawn = cards.Where(c => c.GetValue() == 1).ToArray();

		// A mismatched pair shows its faces, then turns back within 0.6 s. A matching pair stays
		// face up.
		ClickPiece(mandatory[0]);
		ClickPiece(drawn[0]);
		Game.Wait(Game.Frame);
		Assert.True(Game.Shows("Minigames/m"));
		Assert.Equal(2, Host.Draws.Count(d => d.Text == "Minigames/dos"));
		Game.Wait(0.6f);
		Assert.Equal(4, Host.Draws.Count(d => d.Text == "Minigames/dos"));

		ClickPiece(mandatory[0]);
		ClickPiece(mandatory[1]);
		Game.Wait(0.6f);
		Assert.Equal(2, Host.Draws.Count(d => d.Text == "Minigames/dos"));
		ClickPiece(drawn[0]);
		ClickPiece(drawn[1]);
		Game.Wait(1f);
		Assert.True(FlagList.CheckFlag("paired"));
		// The flags and score come at the win. The video plays before newRoom follows.
		Assert.Equal(9, Util.GetGlobalScore());
		Assert.True(Game.Shows("Videos/intro"));
		Game.Wait(3f);
		Assert.Equal("Start/done", Util.GetCurrentRoom());
	}

	[Fact]
	public void AMinigameStartsWithItsMessageAndMusicAndItsWinAddsTheClocksBonus()
	{
		Game.Start(@"<Scene>
			<Room name='title' />
			<Button x='300' y='150' width='40' height='40' newRoom='puzzle' />
			<Minigame name='puzzle' type='ExchangePuzzle' width='1' height='1' puzzlePath='Puzzles/picture' puzzlePosX='300' puzzlePosY='150' flags='won' newScene='Next' />
		</Scene>", ("Resources/Puzzles/picture.png", Game.Picture(1, 1)),
			("Scenes/Next.mimd", "<Scene><Room name='saved' autosave='true' /></Scene>"));
		Game.Click(320, 170);
		Game.Wait(1f);
		Assert.True(Game.Shows("Minigames/minigame"));
		Assert.Equal(new Rect(650, 300, 41, 56), Game.Find("Minigames/clock").Rect);
		Assert.Equal(new Rect(650, 300, 41, 56), Game.Find("Minigames/clock_hand").Rect);
		Assert.Contains(Game.All<AudioSource>(), a => a.isPlaying && a.clip.name == "BackgroundMusics/minigame");
		MinigameBonusClock clock = Game.All<ExchangePuzzleRoom>()[0].GetClock();
		Assert.Equal(9, clock.GetBonus());
		// The start message has gone by about 2 s, and about 16 s in the bonus has dropped to 8.
		Game.Wait(1.1f);
		Assert.False(Game.Shows("Minigames/minigame"));
		Game.Wait(14f);
		Assert.Equal(8, clock.GetBonus());

		Game.Click(310, 160);
		Game.Wait(Game.Frame);
		Assert.True(FlagList.CheckFlag("won"));
		// The score is the clock's bonus at the win. The next scene's autosave writes it under the
		// temporary folder that Game.Start made the working directory.
		Assert.Equal(8, Util.GetGlobalScore());
		Assert.Equal("Next/saved", Util.GetCurrentRoom());
		Assert.Contains("<Score score='8' />", File.ReadAllText("Assets/Scenes/save.mims"));
	}
}
