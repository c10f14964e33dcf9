/*
 * Drives each mini-game scene through the `Play` helpers: a test loads a scene (directly or by
 * opening a door chapter's box), issues key and wait commands, and checks object positions,
 * health, counters and which objects exist. The win tests steer with simple loops that read live
 * object positions each pass and choose the next command from them. All tests share `Play`'s
 * static log and engine state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MiniGameTests
{
	[Theory]
	[InlineData("3_Fenrir", "FenrirInstructions")]
	[InlineData("5_Jormungandr", "JormungandrInstructions")]
	[InlineData("7_Hel", "HelInstructions")]
	[InlineData("9_Loki", "LokiInstructions")]
	public void FromTheMenuInstructionsFreezeTimeUntilE (string scene, string instructions)
	{
		// Scene index 1 is the menu; the click loads the chosen scene by name, and 0.1 s is enough
		// for its instructions to appear.
		Scene(1);
		Run("click GameManager LoadScene " + scene, "wait 0.1");
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.True(Shown(instructions));
		// Time stays frozen while the instructions show, so nothing in the game moves until E is
		// pressed.
		Assert.Equal(0f, Time.timeScale);
		Run("press E");
		Assert.False(Shown(instructions));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FenrirShootsOdinTwiceAndGoesOnToExcitement ()
	{
		// Telling the curiosity chapter's lines and pressing E at the box must move play from
		// scene 2 to scene 3.
		OpenBox(2, "FenrirBox", a => a.chapter01CuriosityDialogue);
		Assert.Equal(3, Application.loadedLevel);
		Run("press E", "hold A 3");
		Transform fenrir = GameObject.Find("Fenrir").transform;
		// Three seconds of A leaves Fenrir at -7.89 (within 0.01), and twenty seconds of D leaves
		// it at 7.89, so the test expects x to stop at those values.
		Assert.Equal(-7.89f, fenrir.position.x, 0.01f);
		Run("hold D 20");
		Assert.Equal(7.89f, fenrir.position.x, 0.01f);
		Run("hold A 0.2", "hold Space 0.3");
		// Every shot still alive must be rising at exactly 10 units per second.
		Assert.All(Named("FenrirProjectile"), shot => Assert.Equal(10f, shot.GetComponent<Rigidbody2D>().velocity.y));
		Run("hold Space 10");
		Assert.False(Shown("Odin"));
		Assert.True(Shown("FenrirWinText"));
		Run("press E", "wait 0.1");
		Assert.Equal("4_DoorExcitement", Application.loadedLevelName);
	}

	[Fact]
	public void OdinSurvivesOneHit ()
	{
		Scene(3);
		Run("press E");
		GameObject shot = Get<MainFenrirController>("Fenrir").fenrirProjectile, odin = GameObject.Find("Odin");
		UnityEngine.Object.Instantiate(shot, odin.transform.position, Quaternion.identity);
		Run("wait 0.04");
		// The miss test finds 150 health on an untouched Odin, so a single hit costs 100 here and
		// Odin must remain.
		Assert.Equal(50f, odin.GetComponent<OdinTrigger>().odinHealth);
		Assert.True(odin);
		Assert.Empty(Named("FenrirProjectile"));
	}

	[Fact]
	public void OdinTurnsBackIntoTheViewAfterALongFrame ()
	{
		Scene(3);
		Run("press E");
		// One 2-second frame can carry Odin past the edge; a further second of normal frames must
		// bring it back within ±7.9.
		EngineHost.Step(2f);
		Run("wait 1");
		Assert.InRange(GameObject.Find("Odin").transform.position.x, -7.9f, 7.9f);
	}

	[Fact]
	public void ShredderDestroysShotsThatMiss ()
	{
		Scene(3);
		Run("press E", "hold A 3", "press Space", "wait 0.5");
		GameObject shot = Named("FenrirProjectile").Single();
		// Half a second after firing, the shot is above y 0 and still alive; a second later it
		// must be gone with Odin unhurt.
		Assert.True(shot.transform.position.y > 0f);
		Run("wait 1");
		Assert.False(shot);
		Assert.Equal(150f, Get<OdinTrigger>("Odin").odinHealth);
	}

	[Fact]
	public void RavenEasesTowardFenrir ()
	{
		Scene(3);
		Transform raven = GameObject.Find("Raven").transform, fenrir = GameObject.Find("Fenrir").transform;
		Run("press E");
		// Fenrir gets no input, so this direction stays valid; the gap between the raven's up
		// vector and it must fall from above 0.5 to under 0.01.
		Vector3 toFenrir = (fenrir.position - raven.position).normalized;
		float first = (raven.rotation * Vector3.up - toFenrir).magnitude;
		Assert.True(first > 0.5f);
		Run("wait 8");
		Assert.True((raven.rotation * Vector3.up - toFenrir).magnitude < 0.01f);
	}

	[Fact]
	public void JormungandrEatsTenPiecesAndGoesOnToBargaining ()
	{
		OpenBox(4, "JormungandrBox", a => a.chapter02ExcitementDialogue);
		Assert.Equal(5, Application.loadedLevel);
		Run("press E", "hold W 0.1");
		Transform head = GameObject.Find("JormungandrHead").transform;
		Assert.Equal(270f, head.eulerAngles.z, 0.01f);
		MainJormungandrController snake = head.GetComponent<MainJormungandrController>();
		// The loop steers greedily toward the nearest food, capped at 2000 steps. It moves
		// horizontally while the x gap is at least 0.9, otherwise vertically. For example, a gap
		// of (1.2, -0.5) gives "hold D", and (0.3, -0.5) gives "hold S".
		for (int i = 0; i < 2000 && !snake.tailDefeated; i++)
		{
			GameObject food = Named("JormungandrFood").OrderBy(f => (f.transform.position - head.position).magnitude).FirstOrDefault();
			Vector3 to = food == null ? Vector3.zero : food.transform.position - head.position;
			Run(food == null ? "wait 0.1" : Math.Abs(to.x) >= 0.9f ? (to.x > 0 ? "hold D 0.1" : "hold A 0.1") : (to.y > 0 ? "hold W 0.1" : "hold S 0.1"));
		}
		Run("wait 0.1");
		// The tenth piece grows no tail: the win freezes time before the next step.
		Assert.Equal(9, Named("JormungandrTail").Length);
		Assert.True(Shown("JormungandrWinText"));
		Run("press E", "wait 0.1");
		Assert.Equal("6_DoorBargaining", Application.loadedLevelName);
	}

	[Fact]
	public void JormungandrStepsTurnsAndEatsOnlyFood ()
	{
		Scene(5);
		Run("press E", "hold D 0.3");
		Transform head = GameObject.Find("JormungandrHead").transform;
		// Comparing strings compares at the formatted precision, not exact floats; each 0.3 s of
		// movement advances one 0.2 step.
		Assert.Equal(new Vector3(0.2f, 0f, 0f).ToString(), head.position.ToString());
		EngineHost.Step(0.3f);
		Assert.Equal(new Vector3(0.4f, 0f, 0f).ToString(), head.position.ToString());
		// Moving right flips the head, so its x scale must be -1.
		Assert.Equal(-1f, head.localScale.x);
		// A plain collider object that is not food must survive contact with the snake and leave
		// the counter at 0.
		GameObject rock = new GameObject("Rock");
		rock.AddComponent<BoxCollider2D>();
		Run("wait 0.04");
		Assert.True(rock);
		MainJormungandrController snake = head.GetComponent<MainJormungandrController>();
		Assert.Equal(0, snake.jormungandrFoodCounter);
		UnityEngine.Object.Instantiate(GameObject.Find("FoodSpawner").GetComponent<SpawnJormungandFood>().jormungandrFood, head.position, Quaternion.identity);
		Run("wait 0.3");
		Assert.Equal(1, snake.jormungandrFoodCounter);
		Assert.Single(Named("JormungandrTail"));
		foreach (int eaten in new[] { 2, 4, 6, 8 })
		{
			snake.jormungandrFoodCounter = eaten;
			Run("wait 0.02");
			// Index eaten / 2 - 1 maps 2, 4, 6, 8 to 30, 40, 60, 70; for example, 6 gives index 2,
			// which is 60.
			Assert.Equal(new[] { 30f, 40f, 60f, 70f }[eaten / 2 - 1], snake.movementSpeed);
		}
		Assert.False(snake.tailDefeated);
	}

	[Fact]
	public void HelWalksToThePortalAndGoesOnToDesperation ()
	{
		OpenBox(6, "HelBox", a => a.chapter03BargainingDialogue);
		Assert.Equal(7, Application.loadedLevel);
		Run("press E", "hold D 3");
		Assert.True(Shown("HelWinText"));
		Run("press E", "wait 0.1");
		Assert.Equal("8_DoorDesperation", Application.loadedLevelName);
	}

	[Fact]
	public void HelJumpsOnlyFromTheGround ()
	{
		Scene(7);
		Transform hel = GameObject.Find("Hel").transform;
		Run("press E", "wait 0.1", "press Space", "wait 0.2");
		Assert.True(hel.position.y > 0.8f);
		Rigidbody2D body = hel.GetComponent<Rigidbody2D>();
		float rising = body.velocity.y;
		// A second Space in mid-air must add no lift, so the upward speed keeps falling under
		// gravity.
		Run("press Space", "wait 0.02");
		Assert.True(body.velocity.y < rising);
		Run("wait 2");
		Assert.Equal(0f, hel.position.y, 0.01f);
	}

	[Fact]
	public void LokiStrikesEveryBaldrAndGoesOnToDefeat ()
	{
		OpenBox(8, "LokiBox", a => a.chapter04DesperationDialogue);
		Assert.Equal(9, Application.loadedLevel);
		Run("press E");
		Transform loki = GameObject.Find("Loki").transform;
		// Capped at 500 steps, the loop strikes the first live Baldr when it is hittable.
		// Otherwise it holds the horizontal and vertical keys toward it together, joined by "+".
		for (int i = 0; i < 500 && Named("Baldr").Any(b => b.tag == "BaldrTrigger"); i++)
		{
			GameObject baldr = Named("Baldr").First(b => b.tag == "BaldrTrigger");
			Vector3 to = baldr.transform.position - loki.position;
			Run(baldr.GetComponent<BaldrTrigger>().isHittable ? "press Space" : "hold " + (to.x > 0 ? "D" : "A") + "+" + (to.y > 0 ? "W" : "S") + " 0.1");
		}
		Run("wait 0.1");
		Assert.True(Shown("LokiWinText"));
		Run("press E", "wait 0.1");
		Assert.Equal("10_DoorDefeat", Application.loadedLevelName);
	}

	[Fact]
	public void SpaceAwayFromABaldrStrikesNothing ()
	{
		Scene(9);
		Run("press E", "press Space", "wait 0.1");
		// Pressing Space away from any Baldr must leave both triggers in place.
		Assert.Equal(2, Named("Baldr").Count(b => b.tag == "BaldrTrigger"));
		Assert.Equal(-3f, Get<Rigidbody2D>("BaldrTwo").transform.position.y);
		Run("wait 6");
		// After six seconds, BaldrTwo, which started at y -3, must be at rest.
		Assert.Equal(Vector2.zero.ToString(), Get<Rigidbody2D>("BaldrTwo").velocity.ToString());
	}
}
