// The start's jobs (issue 8), one test each: the built Example.dll runs as a player would run it, in a fresh save
// folder, with commands on its standard input; each test checks what it prints and what it saves (tb_data_006.sav).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace TowerBoxingTests
{
	public class JobTests : IDisposable
	{
		/// <summary>
		/// Each command is one text line the running program reads from standard input: a "click"
		/// names a handler as type and method, and Escape is a key press.
		/// </summary>
		const string Start = "click UIGameplayController.OnStartButtonClick", Restart = "click UIGameplayController.OnRestartButtonClick",
			Back = "click UIGameplayController.OnGameOverBackButtonClick", Options = "click UIGameplayController.OnOptionsButtonClick",
			Shop = "click UIGameplayController.OnShopButtonClick", Buy = "click UICharacterShopGroup.OnBuyButtonClick",
			Next = "click UICharacterShopGroup.OnNextPageButtonClick", Previous = "click UICharacterShopGroup.OnPreviousPageButtonClick",
			Language = "click UIGameplayController.OnLanguageButtonClick", Scores = "click UIMainMenuGroup.OnScoreButtonClick",
			GooglePlus = "click UIMainMenuGroup.OnGooglePlusButtonClick", Escape = "key escape";

		/// <summary>
		/// Every path handed out by Folder in this test, kept so Dispose can delete them all.
		/// </summary>
		private readonly List<string> _folders = new List<string>();

		public void Dispose()
		{
			foreach (string folder in _folders)
			{
				// Folder builds paths without creating them, so a path nothing was ever written to
				// is skipped here instead of making Directory.Delete throw.
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
			}
		}

		// The start running in a save folder. Do sends commands one by one and returns what they printed; the
		// "wait 0" sent after each marks the end of its output. Tower and Round keep the last floors and round shown.
		private sealed class Game : IDisposable
		{
			private readonly Process _process;
			/// <summary>
			/// Every line read across all Do calls, plus what Dispose reads once input is closed,
			/// so tests can search output that no single Do returned.
			/// </summary>
			public readonly StringBuilder All = new StringBuilder();
			/// <summary>
			/// The latest "[tower]" and "[round]" status lines seen. Both stay empty until the
			/// program prints one, so Floors, Safe, Lose and N only work after a command that
			/// prints them.
			/// </summary>
			public string Tower = string.Empty, Round = string.Empty;

			public Game(string folder)
			{
				// Both streams are redirected so the test drives the program through standard
				// input and reads its standard output; redirection needs UseShellExecute set to
				// false.
				ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
				// The built Example.dll is run from the test assembly's own folder, with the save
				// folder as its only argument.
				start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
				start.ArgumentList.Add(folder);
				// A fixed UTF-8 C locale for the child process, so its output does not change with
				// the locale of the machine running the tests.
				start.Environment["LC_ALL"] = start.Environment["LANG"] = "C.UTF-8";
				_process = Process.Start(start);
			}

			/// <summary>
			/// Each command is followed by a "wait 0" marker, and lines are read until the program
			/// echoes "&gt; wait 0". The returned text is exactly what those commands printed. For
			/// example, Do("tap left") writes "tap left" and "wait 0" and returns every line before
			/// the echoed marker.
			/// </summary>
			public string Do(params string[] commands)
			{
				StringBuilder output = new StringBuilder();
				foreach (string command in commands)
				{
					_process.StandardInput.WriteLine(command);
					_process.StandardInput.WriteLine("wait 0");
					// Reading stops at the echoed marker, which is not kept, or at the end of
					// output if the program exits. A command after which the marker is never
					// echoed blocks here.
					for (string line; (line = _process.StandardOutput.ReadLine()) != null && line != "> wait 0"; )
					{
						output.AppendLine(line);
						// Each status line replaces the one before, so after Do these hold the
						// state as of the last command sent.
						Tower = line.StartsWith("[tower]") ? line : Tower;
						Round = line.StartsWith("[round]") ? line : Round;
					}
				}
				// Do returns only its own commands' output, while All keeps everything in call
				// order.
				All.Append(output);
				return output.ToString();
			}

			// A side whose floors can't kill: no balcony there on floor 0, nor on floor 1 unless floor 0 holds on.
			public string Safe()
			{
				// f[0] is floor 0 and f[1] is floor 1, in the order the tower line lists them.
				string[] f = Floors(Tower);
				// Matches floors like "x 2/3" that still need two or more hits, so floor 0 stays
				// in place after this tap. "x 1/3" and a plain floor do not match, and floor 1 may
				// then come down.
				bool holds = Regex.IsMatch(f[0], @" ([2-9])/");
				foreach (string side in new[] { "left", "right" })
				{
					// Left is checked before right, so left wins when both sides qualify.
					if (!f[0].Contains("balcony " + side) && (holds || !f[1].Contains("balcony " + side)))
						return side;
				}
				// When neither side qualifies, this picks the side opposite floor 0's balcony and
				// accepts the risk from floor 1.
				return f[0].Contains("balcony left") ? "right" : "left";
			}

			public string Tap()
			{
				// One tap towards whichever side Safe picks, returning what it printed.
				return Do("tap " + Safe());
			}

			// Taps towards the nearest balcony until it kills, then waits for the game over screen (or popup).
			public string Lose()
			{
				StringBuilder output = new StringBuilder();
				// At most 100 taps. The loop ends as soon as the round line reports GameOver, and
				// never taps when it already does.
				for (int i = 0; i < 100 && !Round.Contains("GameOver"); i++)
				{
					string[] f = Floors(Tower);
					// Order of choice: a left balcony on floor 0; else left if floor 1 has one and
					// floor 0 has none on the right; else any right balcony on either floor; else
					// Safe. Example: floor 0 right and floor 1 left gives "right".
					string side = f[0].Contains("balcony left") || (!f[0].Contains("balcony right") && f[1].Contains("balcony left")) ? "left"
						: f[0].Contains("balcony right") || f[1].Contains("balcony right") ? "right" : Safe();
					output.Append(Do("tap " + side));
				}
				// Fails the test if 100 taps never ended the round.
				Assert.Contains("GameOver", Round);
				// The extra two seconds let the screen that follows game over print before the
				// output is returned.
				return output.Append(Do("wait 2")).ToString();
			}

			public void Dispose()
			{
				// Closing input ends the command stream. An IOException, as when the pipe is
				// already gone, is ignored so the remaining output is still read.
				try
				{
					_process.StandardInput.Close();
				}
				catch (IOException)
				{
				}
				// Output is read to the end before WaitForExit, so a full output pipe cannot keep
				// the program from exiting.
				All.Append(_process.StandardOutput.ReadToEnd());
				_process.WaitForExit();
			}
		}

		private string Folder()
		{
			// A unique path under the temp folder, recorded for Dispose. Nothing is created on
			// disk here.
			string folder = Path.Combine(Path.GetTempPath(), "towerboxing-jobs", Guid.NewGuid().ToString("N"));
			_folders.Add(folder);
			return folder;
		}

		/// <summary>
		/// One whole launch: runs the commands, then closes input. The returned text therefore
		/// includes whatever the program prints after its input ends.
		/// </summary>
		private static string Run(string folder, params string[] commands)
		{
			Game game = new Game(folder);
			game.Do(commands);
			game.Dispose();
			return game.All.ToString();
		}

		private static JsonElement Save(string folder)
		{
			// Parses the save file the program wrote into the folder. It throws if that file does
			// not exist yet.
			return JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "tb_data_006.sav"))).RootElement;
		}

		private static string[] Floors(string tower)
		{
			// Drops the "[tower] " prefix, splits on " | " and cuts each part's label up to ": ".
			// Example: "[tower] 0: a | 1: balcony left" gives ["a", "balcony left"].
			string[] floors = tower.Substring("[tower] ".Length).Split(" | ");
			for (int i = 0; i < floors.Length; i++)
				floors[i] = floors[i].Substring(floors[i].IndexOf(": ") + 2);
			return floors;
		}

		private static int N(string round, string name)
		{
			// The number after a word in a status line, e.g. "score" in "... score 12 | level 1"
			// gives 12. With no match the group is empty and int.Parse throws.
			return int.Parse(Regex.Match(round, name + " (\\d+)").Groups[1].Value);
		}

		private static int Bar(string round)
		{
			// Counts the '#' characters right after "time [", the drawn part of the timer bar.
			// "time [###   ]" gives 3, and a line without the bar gives 0.
			return Regex.Match(round, @"time \[(#*)").Groups[1].Length;
		}

		private static Game Play(string folder)
		{
			// Launch, then start a round; the waits let the menu appear and the round reach its
			// prepared state.
			Game game = new Game(folder);
			game.Do("wait 2", Start, "wait 1");
			return game;
		}

		[Fact]
		public void LaunchMakesANewProfileAndTheNextLaunchLoadsItAndShowsTheBootupAd()
		{
			string folder = Folder();
			// The first launch, in an empty folder, must create a new profile.
			string first = Run(folder, "wait 3");
			Assert.Contains("Creating new one", first);
			Assert.Contains("[ui] UILogo: [logo]", first);
			Assert.Contains("[ui] UIMainMenuGroup:", first);
			Assert.Contains("[ui] UIPermanentGroup: Coins=\"10\"", first);
			Assert.Contains("| you left (char_default idle) |", first);
			Assert.Matches(@"\[bg\] skin Normal \| monster_normal@\S+ \| cloud01_normal@", first);
			Assert.DoesNotContain("[ad]", first);
			JsonElement save = Save(folder);
			Assert.Equal("char_default", save.GetProperty("_currentSkin").GetString());
			Assert.Equal("char_default", save.GetProperty("_purchasedSkins")[0].GetString());
			Assert.False(save.GetProperty("_firstLaunch").GetBoolean());

			// The second launch in the same folder loads the save written by the first.
			string second = Run(folder, "wait 3");
			Assert.DoesNotContain("Creating new one", second);
			Assert.Contains("[ad] Upsight: boot_up", second);
			Assert.Contains("[ui] UIPermanentGroup: Coins=\"10\"", second);
		}

		[Fact]
		public void ARoundRemovesFloorsCollectsCoinsBreaksSpecialFloorsAndLevelsUpAgainstTheClock()
		{
			using (Game game = new Game(Folder()))
			{
				// A new round opens with the tap tutorial.
				Assert.Contains("[ui] UITutorial: [tutorial_tap_left_right]", game.Do("wait 2", Start, "wait 1"));
				Assert.Contains("Prepared", game.Round);
				// The bar's length at the start of the round, compared with its length after the
				// round's floors are removed.
				int startBar = Bar(game.Round);
				bool coins = false;
				HashSet<string> specials = new HashSet<string>();
				// Playing to a score of 50 passes two level-ups, since the level is 1 + 50 / 20 =
				// 3.
				while (N(game.Round, "score") < 50)
				{
					// Takes the state before the tap. Tapping only towards Safe's side keeps the
					// round going, as the next assert requires.
					string round = game.Round, floor = Floors(game.Tower)[0], next = Floors(game.Tower)[1], output = game.Tap();
					Assert.Contains("[round] Playing ", game.Round);
					Match special = Regex.Match(floor, @"^(\w+) (\d)/(\d)");
					// A floor read as "x 3/3" is special with 3 hits left of 3. A floor that does
					// not match counts as one hit.
					int hits = special.Success ? int.Parse(special.Groups[2].Value) : 1;
					// Hitting a special floor that still has hits left adds no score; any other
					// floor adds one.
					Assert.Equal(N(round, "score") + (hits > 1 ? 0 : 1), N(game.Round, "score"));
					if (hits > 1)
					{
						// The same floor stays at the bottom with one hit fewer, e.g. "x 3/3"
						// becomes "x 2/3". Group 3, the total hits, is recorded.
						Assert.StartsWith(special.Groups[1].Value + " " + (hits - 1) + "/", Floors(game.Tower)[0]);
						specials.Add(special.Groups[3].Value);
					}
					else
						Assert.Equal(Regex.Match(next, "balcony \\w+").Value, Regex.Match(Floors(game.Tower)[0], "balcony \\w+").Value);
					// Example: score 19 is level 1, 20 is level 2 and 45 is level 3.
					Assert.Equal(1 + N(game.Round, "score") / 20, N(game.Round, "level"));
					bool coin = output.Contains("[sound] rampage_coin");
					// Coins go up on exactly the taps that played the coin sound.
					Assert.Equal(coin, N(game.Round, "coins") > N(round, "coins"));
					coins |= coin;
				}
				Assert.True(coins);
				Assert.NotEmpty(specials);
				// Every special floor seen needs either 2 or 3 hits in total.
				Assert.Subset(new HashSet<string> { "2", "3" }, specials);
				// \D* allows any non-digit text before the level number in the popup.
				Assert.Matches("LevelUp: LevelUp=\"\\D*2\"", game.All.ToString());
				Assert.Matches("LevelUp: LevelUp=\"\\D*3\"", game.All.ToString());

				// Removing floors refilled the bar above its starting length, and one second of
				// waiting drains it again.
				int fullBar = Bar(game.Round);
				Assert.True(fullBar > startBar);
				game.Do("wait 1");
				Assert.True(Bar(game.Round) < fullBar);
			}
		}

		[Fact]
		public async Task DeathsByBalconyAndTimeOutSaveBestAndTotalAndTheRateMeRulesGiveTheAwardOnce()
		{
			// A score of 100 brings it on the first game over (played alongside).
			string folder = Folder(), other = Folder();
			// A second player, in its own folder, runs at the same time and must reach a score of
			// 100 before losing.
			Task<string> hundred = Task.Run(() =>
			{
				using (Game game = Play(other))
				{
					while (N(game.Round, "score") < 100)
						game.Tap();
					return game.Lose();
				}
			});
			using (Game game = Play(folder))
			{
				// A short first round: five safe taps, then Lose.
				for (int i = 0; i < 5; i++)
					game.Tap();
				string output = game.Lose();
				// After game over, the round line holds the final score.
				int first = N(game.Round, "score");
				Assert.Contains("[sound] rampage_character_hit_by_balcony", output);
				Assert.Contains("[ui] UIGameOverGroup: Score=\"" + first + "\" Best=\"" + first + "\" Total=\"" + first + "\"", output);
				// After one game the saved total equals that game's score.
				Assert.Equal(first, Save(folder).GetProperty("_totalScore").GetInt32());

				game.Do(Restart, "wait 1");
				// One tap, then eight seconds without input. The round must end by the timer, with
				// no balcony hit, and its score stays below the first.
				output = game.Do("tap " + game.Safe(), "wait 8");
				int second = N(game.Round, "score");
				Assert.True(second < first);
				Assert.Contains("[round] GameOver ", game.Round);
				Assert.Contains("[sound] rampage_timeout2", output);
				Assert.DoesNotContain("hit_by_balcony", output);
				Assert.Contains("[ui] UIGameOverGroup: Score=\"" + second + "\" Best=\"" + first + "\" Total=\"" + (first + second) + "\"", output);
				Assert.Equal(first + second, Save(folder).GetProperty("_totalScore").GetInt32());
				Assert.Equal(first, Save(folder).GetProperty("_bestScore").GetInt32());

				// The seventh game over brings the reward character and its popup; the eighth does not.
				for (int gameOvers = 3; gameOvers <= 8; gameOvers++)
				{
					// Before the eighth round the reward popup from the seventh is closed with OK.
					if (gameOvers == 8)
						game.Do("click UICharacterAwardAndroidGroup.OnOKButtonClick", "wait 4");
					// Each pass is one more game over, the third up to the eighth.
					output = game.Do(Restart, "wait 1") + game.Lose();
					// The seventh game over shows the reward popup in place of the game over
					// screen, and every other one does the reverse.
					Assert.Equal(gameOvers == 7, output.Contains("[ui] UICharacterAwardAndroidGroup:"));
					Assert.Equal(gameOvers != 7, output.Contains("[ui] UIGameOverGroup: Score="));
				}
				JsonElement save = Save(folder);
				Assert.True(save.GetProperty("_rewardedForRating").GetBoolean());
				Assert.Contains("char_reward", save.GetProperty("_purchasedSkins").EnumerateArray().Select(e => e.GetString()));
			}

			// Awaited last, so the two players really ran side by side.
			Assert.Contains("[ui] UICharacterAwardAndroidGroup:", await hundred);
		}

		[Fact]
		public void GameOverLeadsToARestartTheMainMenuOrTheShop()
		{
			using (Game game = Play(Folder()))
			{
				game.Lose();
				// Restart goes straight back to the tutorial, with a new round at score 0.
				string output = game.Do(Restart, "wait 1");
				Assert.Contains("[ui] UITutorial: [tutorial_tap_left_right]", output);
				Assert.Contains("[round] Prepared ", game.Round);
				Assert.Contains("| score 0 |", game.Round);

				game.Lose();
				// "show" prints the round line again so Round holds the state after going back to
				// the menu.
				output = game.Do(Back, "wait 2", "show");
				Assert.Contains("[ui] UIMainMenuGroup:", output);
				Assert.Contains("[round] NotStarted ", game.Round);

				game.Do(Start, "wait 1");
				game.Lose();
				// Opening the shop from the game over screen hides that screen.
				output = game.Do("click UIGameplayController.OnShopButtonFromGameOverScreenClick", "wait 1");
				Assert.Contains("[ui] UIGameOverGroup: (hidden)", output);
				Assert.Contains("[ui] UICharacterShopGroup: Name=", output);
				// Closing that shop leads to the main menu, with no round started.
				output = game.Do("click UIGameplayController.HideShop", "wait 2", "show");
				Assert.Contains("[ui] UIMainMenuGroup:", output);
				Assert.Contains("[round] NotStarted ", game.Round);
			}
		}

		[Fact]
		public void ShopBrowsesBuysWearsAndRefusesWhatCannotBeHad()
		{
			string folder = Folder();
			using (Game game = new Game(folder))
			{
				game.Do("wait 2");
				// The first page shows the owned default character.
				Assert.Contains("Name=\"Boxer\" [button_buy] [icon_use]", game.Do(Shop));
				// On the first page Previous is disabled, and the page stays put.
				Assert.Contains("(LeftButton disabled)", game.Do(Previous));
				// Buy on this page asks the store for a coin pack that is not paid, so the coins
				// stay at 10.
				Assert.Contains("[store] purchase towerboxing_5000coins: not paid", game.Do(Buy, "wait 1"));
				Assert.Contains("| coins 10 |", game.Do("show"));

				// Two pages on, the price is 250, more than the 10 coins held, so Buy is disabled
				// and a click on it is refused.
				string output = game.Do(Next, Next);
				Assert.Contains("Price=\"250\" [icon_coins] [button_buy] (BuyButton disabled)", output);
				Assert.Contains("[button] BuyButton is disabled", game.Do(Buy));
				// Swiping left moves one page forward and swiping right one page back.
				Assert.Contains("Price=\"5\"", game.Do("swipe left"));
				Assert.Contains("Price=\"250\"", game.Do("swipe right"));
				Assert.Contains("Price=\"5\"", game.Do("swipe left"));
				// Buying at 5 leaves 5 of the 10 coins and wears the new character at once.
				output = game.Do(Buy, "wait 1");
				Assert.Contains("[sound] purchase_cheap", output);
				Assert.Contains("[button_buy] [icon_use]", output);
				Assert.Contains("[ui] UIPermanentGroup: Coins=\"5\"", output);
				Assert.Equal("char_cheap", Save(folder).GetProperty("_currentSkin").GetString());

				// Past the last character is a placeholder page that can't be bought, with the
				// forward button disabled.
				output = game.Do("swipe left", "swipe left");
				Assert.Contains("Name=\"Coming soon\" [button_buy] (BuyButton disabled)", output);
				Assert.Contains("(RightButton disabled)", output);

				// Back to the owned default character: wearing it closes the shop and spends nothing.
				game.Do(Previous, Previous, Previous);
				// The fourth Previous reaches the first page again.
				Assert.Contains("Name=\"Boxer\" [button_buy] [icon_use]", game.Do(Previous));
				output = game.Do(Buy, "wait 2", "show");
				Assert.Contains("[ui] UIMainMenuGroup:", output);
				Assert.Contains("| you left (char_default idle) |", output);
				Assert.Contains("| coins 5 |", output);
				Assert.Equal("char_default", Save(folder).GetProperty("_currentSkin").GetString());
			}
		}

		[Fact]
		public void OptionsMuteAndLanguageLastAcrossLaunchesAndCreditsShowTheVersion()
		{
			string folder = Folder();
			// One launch that opens the shop before any language change, so the first language's
			// names are recorded. It then opens options, changes the language once and mutes music
			// and sound.
			string output = Run(folder, "wait 2", Shop, "click UIGameplayController.HideShop", Options, Language, "click UIGameplayController.OnMuteMusicOptionsButtonClick",
				"click UIGameplayController.OnMuteSoundOptionsButtonClick", "click UIGameplayController.OnCreditsButtonClick");
			// The options line is printed after each click, so both the unmuted and the muted
			// states appear.
			Assert.Contains("[ui] UIOptionsGroup: Caption=\"Optionen\" [icon_sound_on] [icon_music_on] [flag_de]", output);
			Assert.Contains("[ui] UIOptionsGroup: Caption=\"Optionen\" [icon_sound_off] [icon_music_off] [flag_de]", output);
			Assert.Matches(@"\[ui\] UICreditsGroup: Version=""v\d+\.\d+\.\d+ \(\d+\)""", output);
			// A character name as shown in the first language, which must be gone after the
			// change.
			string name = Regex.Match(output, @"UICharacterShopGroup: (Name=""[^""]+"")").Groups[1].Value;

			// A second launch in the same folder must read back the language and mute settings.
			using (Game game = new Game(folder))
			{
				game.Do("wait 3");
				// The shop's names follow the language too.
				string shop = game.Do(Shop, "click UIGameplayController.HideShop");
				Assert.Contains("UICharacterShopGroup: Name=", shop);
				Assert.DoesNotContain(name, shop);
				Assert.Contains("Caption=\"Optionen\" [icon_sound_off] [icon_music_off] [flag_de]", game.Do(Options));
				// Each click moves to the next language: after de come fr, it, es and pt, and then
				// en again.
				foreach (string flag in new[] { "fr", "it", "es", "pt" })
					Assert.Contains("[flag_" + flag + "]", game.Do(Language));
				Assert.Contains("Caption=\"Options\" [icon_sound_off] [icon_music_off] [flag_en]", game.Do(Language));
				// A round played while muted must print no sound or music lines.
				output = game.Do("click UIGameplayController.OnOptionsCloseButtonClick", Start, "wait 1", "tap left");
				Assert.Contains("[ui] UIGameplayGroup: [button_sound_off] [btn_music_off]", output);
				Assert.Contains("[round] Playing ", game.Round);
				Assert.DoesNotContain("[sound]", output);
				Assert.DoesNotContain("[music]", output);
			}
		}

		[Fact]
		public void LeaderboardAsksForSignInShowsTheBestScoreAndGooglePlusSignsOut()
		{
			using (Game game = new Game(Folder()))
			{
				game.Do("wait 2");
				// While signed out, the scores button only asks to sign in and makes no calls.
				string output = game.Do(Scores);
				Assert.Contains("[ui] GooglePlusSignInPopup: Caption=", output);
				Assert.DoesNotContain("[gpg]", output);
				output = game.Do("click UIMainMenuGroup.OnSignInPopupCancelButtonClick");
				Assert.Contains("[ui] GooglePlusSignInPopup: (hidden)", output);
				Assert.DoesNotContain("[gpg]", output);
				// Signing in from the popup reaches the sign-in call.
				Assert.Contains("[gpg] signed in", game.Do(Scores, "click UIMainMenuGroup.OnSignInPopupSignInButtonClick"));

				game.Do(Start, "wait 1");
				game.Lose();
				int best = N(game.Round, "best");
				game.Do(Back, "wait 2");
				// \b keeps a best score such as 5 from matching the start of a longer number like
				// 52.
				Assert.Matches(@"\[gpg\] leaderboards: \S+ best " + best + "\\b", game.Do(Scores));

				// While signed in, the button asks to sign out, and OK closes the popup without
				// signing out.
				Assert.Contains("[ui] GooglePlusSignOutPopup: Caption=", game.Do(GooglePlus));
				output = game.Do("click UIMainMenuGroup.OnSignOutPopupOkButtonClick");
				Assert.Contains("[ui] GooglePlusSignOutPopup: (hidden)", output);
				Assert.DoesNotContain("[gpg]", output);
				Assert.Contains("[gpg] signed out", game.Do(GooglePlus, "click UIMainMenuGroup.OnSignOutPopupSignOutButtonClick"));
				output = game.Do(Scores);
				Assert.Contains("[ui] GooglePlusSignInPopup: Caption=", output);
				Assert.DoesNotContain("[gpg] leaderboards", output);
				// While signed out, the same button signs in directly.
				Assert.Contains("[gpg] signed in", game.Do("click UIMainMenuGroup.OnSignInPopupCancelButtonClick", GooglePlus));
			}
		}

		[Fact]
		public void SharingTheScoreShowsProgressThenTheResultOnEachNetwork()
		{
			using (Game game = new Game(Folder()))
			{
				// The player signs in before the round, and the game over screen then offers all
				// three share buttons.
				game.Do("wait 2", GooglePlus, Start, "wait 1");
				Assert.Contains("[button_share_facebook] [button_share_twitter] [button_share_googleplus]", game.Lose());
				int score = N(game.Round, "score");
				foreach (string network in new[] { "Facebook", "Twitter", "GooglePlus" })
				{
					// A share first shows progress and posts nothing. After three seconds the post
					// carries the score and the button shows it as shared.
					string output = game.Do("click UIGameOverGroup.On" + network + "ShareButtonClick");
					Assert.Contains("InProgress=\"...\"", output);
					Assert.DoesNotContain("[post]", output);
					output = game.Do("wait 3");
					// The "+" is escaped for the regex: "GooglePlus" becomes "Google\+", which
					// matches "Google+".
					Assert.Matches(@"\[post\] " + network.Replace("Plus", "\\+") + @": \D*" + score + @"\D.* http", output);
					Assert.Contains("[icon_" + network.ToLowerInvariant() + "_shared]", output);
				}
			}
		}

		[Fact]
		public void AwardPopupClosesByOkRateOrNeverAndOnlyRateOpensTheStore()
		{
			// Three players at once, one per button.
			Parallel.ForEach(new[] { "OK", "Rate", "NeverAsk" }.ToDictionary(button => button, button => Folder()), pair =>
			{
				// Each button gets its own folder, so the three players never share a save.
				string button = pair.Key, folder = pair.Value;
				using (Game game = Play(folder))
				{
					// Seven game overs in all: one here, then six more restarts numbered 2 to 7.
					string output = game.Lose();
					for (int gameOvers = 2; gameOvers <= 7; gameOvers++)
						output = game.Do(Restart, "wait 1") + game.Lose();
					Assert.Contains("[ui] UICharacterAwardAndroidGroup:", output);
					output = game.Do("click UICharacterAwardAndroidGroup.On" + button + "ButtonClick", "wait 2");
					Assert.Contains("[ui] UICharacterAwardAndroidGroup: (hidden)", output);
					Assert.Contains("[ui] UIGameOverGroup: Score=", output);
					// Only Rate opens the store link, and only OK leaves the popup switched on in
					// the save.
					Assert.Equal(button == "Rate", output.Contains("[open] https://play.google.com/store/apps/details?id="));
					Assert.Equal(button == "OK", Save(folder).GetProperty("_displayRateMePopup").GetBoolean());
				}
			});
		}

		[Fact]
		public void MoreGamesShowsTheMoreGamesAdWhichHoldsTheMenuUntilClosed()
		{
			using (Game game = new Game(Folder()))
			{
				game.Do("wait 2");
				// The more-games button shows an ad.
				Assert.Matches(@"\[ad\] \w+: more", game.Do("click UIGameplayController.OnMoreGamesButtonClick"));
				string output = game.Do(Options);
				// While the ad is open, other buttons are refused.
				Assert.Contains("[button] UI input is blocked", output);
				Assert.DoesNotContain("[ui] UIOptionsGroup", output);
				// After three seconds the ad closes and the menu takes input again.
				Assert.Matches(@"\[ad\] \w+: more.* closed", game.Do("wait 3"));
				Assert.Contains("[ui] UIOptionsGroup:", game.Do(Options));
			}
		}

		[Fact]
		public void BackKeyAsksBeforeQuittingAndLeavesOptionsCreditsShopAndGameOver()
		{
			using (Game game = new Game(Folder()))
			{
				game.Do("wait 2");
				// Escape opens the quit popup, and a second Escape closes it.
				Assert.Contains("[ui] UIQuitConfirmPopup: Caption=", game.Do(Escape));
				Assert.Contains("[ui] UIQuitConfirmPopup: (hidden)", game.Do(Escape));
				// The popup is opened once more so that its No button can close it.
				game.Do(Escape);
				Assert.Contains("[ui] UIQuitConfirmPopup: (hidden)", game.Do("click UIQuitConfirmPopup.OnNoButtonClick"));
				Assert.Contains("[ui] UIOptionsGroup: (hidden)", game.Do(Options, Escape));
				Assert.Contains("[ui] UICreditsGroup: (hidden)", game.Do(Options, "click UIGameplayController.OnCreditsButtonClick", Escape));
				string output = game.Do(Shop, Escape);
				Assert.Contains("[ui] UICharacterShopGroup: (hidden)", output);
				Assert.Contains("[ui] UIMainMenuGroup:", output);

				game.Do(Start, "wait 1");
				game.Lose();
				// Escape on the game over screen leads back to the main menu, with no round
				// started.
				output = game.Do(Escape, "wait 2", "show");
				Assert.Contains("[ui] UIMainMenuGroup:", output);
				Assert.Contains("[round] NotStarted ", game.Round);
				// None of the Escapes so far may have quit the game.
				Assert.DoesNotContain("[quit]", game.All.ToString());

				Assert.Contains("[ui] UIQuitConfirmPopup: Caption=", game.Do(Escape));
				Assert.Contains("[quit] the game has closed", game.Do("click UIQuitConfirmPopup.OnYesButtonClick"));
			}
		}

		[Fact]
		public void AchievementsAreSentOnceAndRestoredOnSignIn()
		{
			string folder = Folder();
			string achievement;
			using (Game game = Play(folder))
			{
				// The first game unlocks an achievement. It is reported to analytics only, since
				// the player is not signed in.
				string output = game.Lose();
				achievement = Regex.Match(output, @"\[analytics\] UnlockAchievement achievement=(\S+)").Groups[1].Value;
				Assert.NotEmpty(achievement);
				Assert.DoesNotContain("[gpg]", output);

				// A second game unlocks nothing again.
				Assert.DoesNotContain("UnlockAchievement", game.Do(Restart, "wait 1") + game.Lose());
				// Signing in sends the unlock that was stored while signed out.
				Assert.Contains("[gpg] achievement unlocked: " + achievement, game.Do(Back, "wait 2", GooglePlus));
				game.Do(Start, "wait 1");
				// A game played while signed in unlocks and sends nothing again.
				output = game.Lose();
				Assert.DoesNotContain("UnlockAchievement", output);
				Assert.DoesNotContain("[gpg] achievement", output);
			}
			JsonElement unlocks = Save(folder).GetProperty("_unlocks");
			Assert.Contains(achievement, unlocks.GetProperty("_unlocks").EnumerateArray().Select(e => e.GetString()));
			// Every floor knocked down counts towards the block achievements.
			int floors = unlocks.GetProperty("_blocksDestroyed").GetProperty("Generic").GetInt32();
			// The saved count of generic floors knocked down must be at least the total score.
			Assert.True(floors > 0 && floors >= Save(folder).GetProperty("_totalScore").GetInt32());
			// A fresh launch that signs in sends the stored unlock once more.
			Assert.Contains("[gpg] achievement unlocked: " + achievement, Run(folder, "wait 3", GooglePlus));
		}

		[Fact]
		public void BackgroundMovesAndChangesSkinWithStarsAtNightAndSnowInTheSnow()
		{
			using (Game game = new Game(Folder()))
			{
				// "show" prints the scenery line, and Scenery picks the last one.
				string before = Scenery(game.Do("wait 1", "show"));
				Assert.Matches(@"^\[bg\] skin Normal \| monster_normal@\S+ \| cloud01_normal@\S+ \| cloud02_normal@\S+ \| cloud03_normal@", before);
				// Six seconds later, both the monster and the first cloud sit at other positions.
				string after = Scenery(game.Do("wait 6", "show"));
				Assert.NotEqual(Regex.Match(before, "monster_normal@(\\S+)").Value, Regex.Match(after, "monster_normal@(\\S+)").Value);
				Assert.NotEqual(Regex.Match(before, "cloud01_normal@(\\S+)").Value, Regex.Match(after, "cloud01_normal@(\\S+)").Value);
				Assert.Matches(@"(Tank|JetFormation|Helicopter|Runner)View@", after);

				HashSet<string> skins = new HashSet<string> { "Normal" };
				game.Do(Start, "wait 1");
				// Up to six more games, stopping as soon as three skins have been seen.
				for (int i = 0; i < 6 && skins.Count < 3; i++)
				{
					game.Lose();
					string scenery = Scenery(game.Do(Restart, "wait 3", "show"));
					string skin = Regex.Match(scenery, @"skin (\w+)").Groups[1].Value;
					Assert.Contains("monster_" + skin.ToLowerInvariant() + "@", scenery);
					// Stars appear only on the Night skin and snowflakes only on Snow, and each
					// count is at least 1.
					Assert.Equal(skin == "Night", Regex.IsMatch(scenery, @"\| [1-9]\d* stars"));
					Assert.Equal(skin == "Snow", Regex.IsMatch(scenery, @"\| [1-9]\d* snowflakes"));
					skins.Add(skin);
				}
				Assert.Equal(new HashSet<string> { "Normal", "Night", "Snow" }, skins);
			}
		}

		private static string Scenery(string output)
		{
			// The last "[bg] skin" line that has parts. It stays null if there is none, and
			// TrimEnd removes a trailing '\r' from CRLF output.
			string scenery = null;
			foreach (string line in output.Split('\n'))
			{
				if (line.StartsWith("[bg] skin") && line.Contains(" | "))
					scenery = line.TrimEnd();
			}
			return scenery;
		}
	}
}
