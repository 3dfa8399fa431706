/*
 * Drives the battle scenes through host command lines given to Play and checks the results on
 * scene objects, the score and the saved profile. Rounds are named after the firing tank plus a
 * side and a kind, as in TigerTankPlayerMissile. When such a name is passed to hit and no live
 * object has it, Host.Hit makes a bare round just for that hit. Each test starts by loading an
 * objective, sometimes after setting Scenes.playerTank or the owned items first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : GameTest
{
	/// <summary>
	/// Two PlayerMissile hits per enemy. None of these rounds is live, so each hit uses a temporary
	/// object.
	/// </summary>
	private static readonly string[] killBothEnemies = { "hit LeopardTank PlayerMissile", "hit LeopardTank PlayerMissile",
		"hit MagnumTank PlayerMissile", "hit MagnumTank PlayerMissile" };

	/// <summary>
	/// The player tank carries the Player tag that Scenes.Battle gives it, and its turret is a
	/// child object.
	/// </summary>
	private static PlayerTurretActions PlayerTurret()
	{
		return GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<PlayerTurretActions>();
	}

	[Fact]
	public void HudPausesResumesExitsAndSwitchesCamera()
	{
		Play("load Objective1", "press PauseButtonPressed");
		Assert.Equal(0F, Time.timeScale);
		Assert.True(Shown("pausedText"));
		Play("press PlayButtonPressed");
		Assert.Equal(1F, Time.timeScale);
		Assert.False(Shown("pausedText"));
		// The pause and resume broadcasts arrive while the exit dialog is open. The test expects
		// the game to stay paused through them.
		Play("press ExitButtonPressed", "pause", "resume");
		Assert.True(Shown("yesNoDialog"));
		Assert.Equal(0F, Time.timeScale);
		Play("press NoButtonClicked");
		Assert.False(Shown("yesNoDialog"));
		Assert.Equal(1F, Time.timeScale);
		Play("pause");
		Assert.Equal(0F, Time.timeScale);
		Play("resume", "press CameraButtonPressed");
		Assert.Equal(1F, Time.timeScale);
		// After the camera switch, Camera1 is off and Camera2 is on, in child order.
		Assert.Equal(new[] { false, true }, GameObject.Find("TigerTank").GetComponentsInChildren<Camera>().Select(c => c.enabled));
		Play("press ExitButtonPressed", "press YesButtonClicked");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1F, Time.timeScale);
	}

	[Fact]
	public void TurretFiresWithinItsLimitsGreysTheMissileButtonAndTurnsWithSound()
	{
		Play("load Objective1");
		for (int i = 0; i < 4; i++)
		{
			Play("press BulletButtonPressed", "press ShellButtonPressed", "press MissileButtonPressed");
		}
		// The test expects four rounds of presses to leave 3 bullets, 2 shells and 1 missile
		// alive.
		Assert.Equal(new[] { 3, 2, 1 }, new[] { Count("TigerTankPlayerBullet"), Count("TigerTankPlayerShell"), Count("TigerTankPlayerMissile") });
		// Each Rock hit removes the live missile, so the next press can fire again. After the
		// third missile the button greys and Press refuses the tap.
		Play("hit Rock TigerTankPlayerMissile", "press MissileButtonPressed", "hit Rock TigerTankPlayerMissile", "press MissileButtonPressed");
		Assert.False(Find<Button>("missileButton").interactable);
		Assert.Contains("missileButton can't be tapped now", Play("hit Rock TigerTankPlayerMissile", "press MissileButtonPressed"));
		Assert.Equal(0, Count("TigerTankPlayerMissile"));

		Play("press RightRotateButtonPressed", "wait 1");
		Assert.True(PlayerTurret().turretTurnSound.audio.isPlaying);
		// One second of right turning gives a heading of about 10 degrees. Two seconds of left
		// turning then ends at about -10.
		Assert.Equal(10.0, Heading(PlayerTurret().transform), 1);
		Play("press RightRotateButtonReleased", "press LeftRotateButtonPressed", "wait 2", "press LeftRotateButtonReleased", "wait 0.1");
		Assert.False(PlayerTurret().turretTurnSound.audio.isPlaying);
		Assert.Equal(-10.0, Heading(PlayerTurret().transform), 1);
	}

	[Fact]
	public void UnlimitedMissilesNeedTheChallengerAndThePurchase()
	{
		// Each row gives the tank, whether UnlimitedMissiles is owned, and how many of five
		// attempts fire a missile. Only the Challenger with the purchase gets all 5.
		foreach (var (tank, bought, missiles) in new[] { ("ChallengerTank", true, 5), ("ChallengerTank", false, 3), ("TigerTank", true, 3) })
		{
			ProfileManager.SetPlayerProfile(new PlayerProfile());
			Own(bought ? new[] { "Challenger", "UnlimitedMissiles" } : new[] { "Challenger" });
			Scenes.playerTank = tank;
			Play("load Objective1");
			int fired = 0;
			for (int i = 0; i < 5; i++)
			{
				// Called directly, so Press's greyed-button check does not stop the attempt, and
				// the test counts what the turret itself allows.
				PlayerTurret().MissileButtonPressed();
				fired += Count(tank + "PlayerMissile");
				Play("hit Rock " + tank + "PlayerMissile");
			}
			Assert.Equal(missiles, fired);
		}
	}

	[Fact]
	public void MissileButtonStaysForUnlimitedMissiles()
	{
		Own("Challenger", "UnlimitedMissiles");
		Scenes.playerTank = "ChallengerTank";
		Play("load Objective1");
		for (int i = 0; i < 4; i++)
		{
			Play("press MissileButtonPressed", "hit Rock ChallengerTankPlayerMissile");
		}
		Assert.True(Find<Button>("missileButton").interactable);
		Play("press MissileButtonPressed");
		Assert.Equal(1, Count("ChallengerTankPlayerMissile"));
	}

	[Fact]
	public void RoundPassesItsOwnTankAndFreesItsSlotOnAnythingElse()
	{
		// A shell that hits its own tank stays alive (2 left). A hit on another tank removes it
		// and frees a slot for a new shell.
		Play("load Objective1", "press ShellButtonPressed", "press ShellButtonPressed", "hit TigerTank TigerTankPlayerShell");
		Assert.Equal(2, Count("TigerTankPlayerShell"));
		Play("hit LeopardTank TigerTankPlayerShell");
		Assert.Equal(1, Count("TigerTankPlayerShell"));
		Play("press ShellButtonPressed", "press ShellButtonPressed");
		Assert.Equal(2, Count("TigerTankPlayerShell"));
	}

	[Fact]
	public void PlayerTakesDamageByRoundAndEnemyThenLosesAfterThreeSecondsAndRetries()
	{
		Play("load Objective1", "hit TigerTank LeopardTankEnemyBullet", "hit TigerTank MagnumTankEnemyShell",
			"hit TigerTank CannonTankEnemyMissile", "hit TigerTank TerminatorTankEnemyShell", "hit TigerTank TigerTankPlayerShell");
		PlayerHealth player = Find<PlayerHealth>("TigerTank");
		// Expected health is 100 - 3.6 - 12 - 24 - 15 = 45.4, within 3 decimals. The own shell
		// adds no damage.
		Assert.Equal(100F - 3.6F - 12F - 24F - 15F, player.currentHealth, 3);
		Assert.Equal(player.currentHealth, Find<Slider>("HealthSlider").value);
		Play("hit TigerTank TerminatorTankEnemyMissile", "hit TigerTank TerminatorTankEnemyMissile");
		Assert.Equal(0F, Find<Slider>("HealthSlider").value);
		Assert.False(Find<PlayerHUDActions>("HUDCanvas").enabled || PlayerTurret().enabled);
		// The scene changes between 2.9 s and 3.1 s after the killing hit.
		Play("wait 2.9");
		Assert.Equal("Objective1", Application.loadedLevelName);
		Play("wait 0.2");
		Assert.Equal("GameOverMenu", Application.loadedLevelName);
		Assert.False(Find<Text>("congText").enabled);
		Play("press RetryPressed");
		Assert.Equal("Objective1", Application.loadedLevelName);
	}

	[Fact]
	public void MovingEnemiesTakeDamageAndScoreThenTheirDeathsWinObjective1()
	{
		Play("load Objective1", "hit LeopardTank PlayerBullet", "hit LeopardTank PlayerShell", "wait 0.02");
		EnemyHealth leopard = Find<EnemyHealth>("LeopardTank");
		// A bullet and a shell leave 89 health and a score of 110.
		Assert.Equal(89F, leopard.currentHealth);
		Assert.Equal("Score 110", Find<Text>("Score").text);
		Play("hit LeopardTank PlayerMissile", "hit LeopardTank PlayerMissile");
		Assert.True(leopard.GetIsDead());
		Assert.False(leopard.GetComponent<NavMeshAgent>().enabled || leopard.GetComponentInChildren<EnemyTankActions>().enabled
			|| leopard.GetComponentInChildren<EnemyTurretActions>().enabled);
		Assert.True(leopard.smokeEffect.isPlaying);
		// The two missiles raise the score from 110 to 2110.
		Assert.Equal(2110, ScoreManager.score);
		// Skip(2) leaves only the MagnumTank hits, since LeopardTank is already dead.
		Play(killBothEnemies.Skip(2).Append("wait 2.9").ToArray());
		Assert.Equal("Objective1", Application.loadedLevelName);
		Play("wait 0.2");
		Assert.Equal("GameOverMenu", Application.loadedLevelName);
		Assert.True(GameOverScreen.userWon);
	}

	[Fact]
	public void EnemyDeathsDoNotWinOtherObjectives()
	{
		// The same two kills with 3.1 s of waiting leave Objective2 loaded.
		Play(killBothEnemies.Prepend("load Objective2").Append("wait 3.1").ToArray());
		Assert.Equal("Objective2", Application.loadedLevelName);
	}

	[Fact]
	public void EnemyBumpingATankBacksOff()
	{
		Play("load Objective1");
		Transform leopard = GameObject.Find("LeopardTank").transform;
		// The point 30 units straight behind the Leopard's facing. The bump must set the agent's
		// destination there.
		Vector3 back = leopard.position - leopard.forward * 30F;
		Play("hit LeopardTank MagnumTank");
		Assert.Equal(0F, Vector3.Distance(back, leopard.GetComponent<NavMeshAgent>().destination), 3);
	}

	[Fact]
	public void TargetsCountHitsOnlyWithinRangeAndTheirDestructionWins()
	{
		// From (0,0,-100) the Bunker at (-30,0,40) is sqrt(900+19600), about 143 units away,
		// beyond its minRequiredDistance of 80, so the hit does nothing. From the origin it is 50
		// units away.
		Play("load Objective2", "move TigerTank 0 0 -100", "hit Bunker PlayerMissile");
		Assert.Equal(100F, Find<EnemyEntityHealth>("Bunker").currentHealth);
		Play("move TigerTank 0 0 0", "hit Bunker PlayerShell", "hit Bunker PlayerMissile", "hit Bunker PlayerMissile",
			"hit Tower PlayerMissile", "hit Tower PlayerMissile", "wait 2.9");
		// The sum is 4100.
		Assert.Equal(100 + 500 + 500 + 1000 + 500 + 500 + 1000, ScoreManager.score);
		Assert.Equal("Objective2", Application.loadedLevelName);
		Play("wait 0.2");
		Assert.Equal("GameOverMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ExplodablePropExplodesWithoutScoreAndTheOtherOnlyShowsHits()
	{
		Play("load Objective1", "hit FuelBarrel PlayerShell", "hit FuelBarrel PlayerShell");
		PassiveExplodableEntity barrel = Find<PassiveExplodableEntity>("FuelBarrel");
		Assert.True(barrel.GetIsDead());
		Assert.True(barrel.explosionEffect.GetComponentInChildren<ParticleSystem>().isPlaying);
		Play("hit Rock PlayerMissile", "wait 10");
		Assert.True(Find<PassiveNonExplodableEntity>("Rock").hitEffect.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.False(Shown("FuelBarrel"));
		Assert.Equal(0, ScoreManager.score);
	}

	[Fact]
	public void EnemyAiDrivesTurnsAndFiresWithinLimitsUntilThePlayerIsDead()
	{
		Play("load Objective1");
		NavMeshAgent leopard = Find<NavMeshAgent>("LeopardTank");
		double aim = Heading(leopard.GetComponentInChildren<EnemyTurretActions>().transform);
		bool posed = false, droveAfterPose = false;
		float? firstRoundFromTank = null;
		// 2400 steps of 0.1 s give 240 s of game time for the Leopard to pose, drive, turn and
		// fire.
		for (int i = 0; i < 2400; i++)
		{
			Vector3 before = leopard.transform.position;
			Play("wait 0.1");
			droveAfterPose |= posed && Vector3.Distance(leopard.transform.position, before) > 0F;
			posed |= leopard.isStopped;
			GameObject round = Engine.Objects.FirstOrDefault(o => o.name.StartsWith("LeopardTankEnemy"));
			// ??= keeps the distance of the first Leopard round ever seen and ignores later ones.
			firstRoundFromTank ??= round == null ? null : Vector3.Distance(round.transform.position, leopard.transform.position);
		}
		Assert.True(droveAfterPose);
		// In 0.1 s a round leaves its muzzle by at most launchSpeed x 0.1.
		Assert.InRange(firstRoundFromTank.Value, 0F, 5.5F);
		Assert.NotEqual(aim, Heading(leopard.GetComponentInChildren<EnemyTurretActions>().transform));
		Assert.InRange(Count("LeopardTankEnemyBullet"), 1, 2);
		Assert.InRange(Count("LeopardTankEnemyShell"), 0, 1);
		Assert.InRange(Count("LeopardTankEnemyMissile"), 0, 1);

		Play("hit TigerTank TerminatorTankEnemyMissile", "hit TigerTank TerminatorTankEnemyMissile", "hit TigerTank TerminatorTankEnemyMissile",
			"hit TigerTank TerminatorTankEnemyMissile", "wait 0.1");
		// Counts enemy-named objects after the player's death. The test then expects none to be
		// added in the next 2.5 s.
		int rounds = Engine.Objects.Count(o => o.name.Contains("Enemy"));
		Play("wait 2.5");
		Assert.True(leopard.isStopped && Find<NavMeshAgent>("MagnumTank").isStopped);
		Assert.Equal(rounds, Engine.Objects.Count(o => o.name.Contains("Enemy")));
	}

	[Fact]
	public void WinRecordsRankObjectiveAndBestScoreShowsTheAdAndContinues()
	{
		// Both kills give 4000 points. The fullscreen ad line comes from the output printed during
		// these commands.
		string output = Play(killBothEnemies.Prepend("load Objective1").Append("wait 3.1").ToArray());
		Assert.Contains("[ad] fullscreen YOUR_ANDROID_FULLSCREEN_AD_UNIT_ID shown", output);
		Assert.False(Shown("retryButton"));
		Assert.Equal("Score: 4000", Find<Text>("scoreText").text);
		ProfileManager.LoadPlayerProfile();
		PlayerProfile profile = ProfileManager.GetPlayerProfile();
		Assert.Equal(ProfileManager.UPDATED_ON_SERVER, profile.GetAchievements()[ProfileManager.LIEUTENANT_KEY]);
		Assert.Equal(2, profile.GetCurrentObjective());
		Assert.Equal(4000, profile.GetScores()[ProfileManager.OBJECTIVE1HIGHESTSCORE_KEY]);
		Play("press ContinuePressed");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ASecondPlayOfAnObjectiveCanStillBeWon()
	{
		// First play: one enemy killed, then the player dies, then a retry in which one kill with
		// 3.1 s of waiting must not win yet.
		Play("load Objective1", "hit LeopardTank PlayerMissile", "hit LeopardTank PlayerMissile", "hit TigerTank TerminatorTankEnemyMissile",
			"hit TigerTank TerminatorTankEnemyMissile", "hit TigerTank TerminatorTankEnemyMissile", "hit TigerTank TerminatorTankEnemyMissile",
			"wait 3.1", "press RetryPressed", "hit LeopardTank PlayerMissile", "hit LeopardTank PlayerMissile", "wait 3.1");
		Assert.Equal("Objective1", Application.loadedLevelName);
		Play("hit MagnumTank PlayerMissile", "hit MagnumTank PlayerMissile", "wait 3.1");
		Assert.Equal("GameOverMenu", Application.loadedLevelName);
		// Winning Objective2 twice in a row must still reach the game over menu both times.
		for (int play = 0; play < 2; play++)
		{
			Play("load Objective2", "hit Bunker PlayerMissile", "hit Bunker PlayerMissile", "hit Tower PlayerMissile", "hit Tower PlayerMissile", "wait 3.1");
			Assert.Equal("GameOverMenu", Application.loadedLevelName);
		}
	}
}
