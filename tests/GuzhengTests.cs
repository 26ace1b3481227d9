/*
 * Drives the scene through Program.Run as a player would and checks the guzheng's spin, the camera
 * glide, the buttons drawn, the notes and the log. xUnit builds a new instance for each test, so
 * the field initializer gives each test its own rebuilt scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the engine's state is static, so the tests run one after another, each on a fresh scene
public class GuzhengTests {
	Guzheng_Script guzheng = Program.BuildScene();
	AudioSource Note(int i) => guzheng.cameraScript.audios[i];
	/// <summary>
	/// Taps (50, 550), where these tests expect the Play and Exit buttons, then waits ten seconds,
	/// enough for the glide into the note pane to end.
	/// </summary>
	void ToNotePane() { Program.Run("tap 50 550"); Program.Run("wait 10"); }

	[Fact]
	public void IdleSpinsWithPlayShown() {
		Program.Run("wait 1");
		// After one idle second the yaw matches m_Velocity to one decimal, so it acts as a rate in
		// degrees per second.
		Assert.Equal(guzheng.m_Velocity, Program.Yaw(), 1);
		Assert.Equal(new[] { "Play" }, GUI.drawn);
	}

	[Theory]
	[InlineData("wait 1", -1)] // |rotation.y| growing: backwards
	[InlineData("wait 5", 1)]
	public void PlaySpinsFastToTheFrontAndStops(string idle, int direction) {
		Program.Run(idle);
		Program.Run("tap 50 550");
		Assert.True(guzheng.cameraScript.audio.isPlaying);
		Assert.Empty(GUI.drawn);
		float before = Program.Yaw();
		Program.Run("wait 0.02"); // one frame
		// One frame of 1/60 s turns ten times the idle rate, signed by direction.
		Assert.Equal(direction * guzheng.m_Velocity * 10 / 60f, Program.Yaw() - before, 2);
		Program.Run("wait 1");
		var rotation = guzheng.transform.rotation;
		Assert.Equal((0f, 0f, 0f), (rotation.x, rotation.y, rotation.z));
	}

	[Fact]
	public void GlidesInToTheNotePane() {
		ToNotePane();
		Assert.True(Camera.main.transform.position == guzheng.cameraAux.transform.position);
		Assert.Equal(new[] { "Exit" }, GUI.drawn);
	}

	[Fact]
	public void PluckPlaysTheNoteFromTheStartAndOffTheStringsNothing() {
		ToNotePane();
		// Seen from (0, 10, 0) facing straight down as the aux rig does, x 322 is 78 px left of
		// centre, so the ray meets the cube tops at x ≈ -1.49, inside cube 3 (-1.7 to -1.3); the
		// later tap at x 400 lands at x = 0, between cubes 4 and 5.
		Program.Run("tap 322 300");
		Program.Run("wait 0.5");
		Program.Run("tap 322 300");
		Assert.Equal(1 / 60f, Note(3).time, 4);
		Assert.Equal(1 / 60f, guzheng.animations[3].time, 4);
		Program.Run("tap 400 300");
		Assert.Equal(1, guzheng.cameraScript.audios.Count(a => a.isPlaying));
	}

	[Fact]
	public void SwipePlaysASilentNoteAndRestartsOnlyPast08Seconds() {
		ToNotePane();
		Program.Run("drag 322 300");
		Assert.True(Note(3).isPlaying);
		Program.Run("wait 0.5");
		Program.Run("drag 322 300");
		Assert.True(Note(3).time > 0.5f);
		Assert.True(guzheng.animations[3].time > 0.5f);
		Program.Run("wait 0.4");
		Program.Run("drag 322 300");
		Assert.Equal(1 / 60f, Note(3).time, 4);
		Assert.Equal(1 / 60f, guzheng.animations[3].time, 4);
	}

	[Fact]
	public void ExitGlidesBackAndResets() {
		ToNotePane();
		Program.Run("tap 50 550");
		Assert.Empty(GUI.drawn);
		Program.Run("tap 322 300");
		Assert.False(Note(3).isPlaying);
		Program.Run("wait 1");
		Assert.True(Camera.main.transform.position == guzheng.cameraAuxInit.transform.position);
		Assert.Equal(new[] { "Play" }, GUI.drawn);
		float before = Program.Yaw();
		Program.Run("wait 1");
		Assert.Equal(guzheng.m_Velocity, Program.Yaw() - before, 1);
		ToNotePane();
		Assert.Equal(new[] { "Exit" }, GUI.drawn);
		Assert.Equal(0, Program.Yaw());
	}

	[Fact]
	public void TriggerReportsToTheGuzheng() {
		var log = new StringWriter();
		Console.SetOut(log);
		Program.Run("select 2");
		ToNotePane();
		Program.Run("select 2");
		Program.Run("tap 270 300");
		Assert.Equal("Fuera|Fuera|Dentro|hola|", log.ToString().Replace(Environment.NewLine, "|"));
	}
}
