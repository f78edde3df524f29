/*
 * Exercises each scene script end to end: every test builds a scene through SceneTest.Load,
 * advances the shared static Host by frames of 1/60 s or by longer steps, and presses keys that
 * last one frame. It then checks texts, positions, sounds and the scene that Host reports as
 * loaded. Host and Scenes are static, but the SceneTest constructor clears them before each test
 * and parallel runs are turned off, so tests never see each other's objects.
 */
using System;
using System.Linq;
using System.Reflection;
using GARRIREX;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the scripts, in the order of the jobs' list.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void SceneMenuExitAsksToQuit()
    {
        // ExitAPP is called directly, not through a key, and the quit shows only as the host's
        // QuitAsked flag.
        Load<MyCode2>("Trans_between").ExitAPP();
        Assert.True(Host.QuitAsked);
    }

    [Fact]
    public void ThumbstickWalksForwardAndSidewaysPerSecond()
    {
        var locomotion = Load<SmoothLocomotion>("Trans_between");
        locomotion.MovementSpeed = 2;
        locomotion.StrafeSpeed = 3;
        Host.SetAxis("Vertical", 1);
        Host.SetAxis("Horizontal", 0.5f);
        // 60 frames of 1/60 s make one second: forward 1 × 2 = 2 m along z and sideways 0.5 × 3 =
        // 1.5 m along x, with the height left at 1.
        Frames(60);
        AssertNear(new Vector3(1.5f, 1, 2), PlayerAt);
    }

    [Fact]
    public void FixedSourceMeterShowsRateTimeAndDoseThenDropsMarkerAndLeaves()
    {
        var meter = Load<MyGARRIREX>("RadioActive");
        // 100 steps of 36 s make 3600 s, one hour, so the accumulated dose equals the hourly rate.
        for (int i = 0; i < 100; i++) Host.Step(36);
        // 1000 x 0.662 / (6 x 37) through one wall, for an hour.
        Assert.Equal("0.94 μGy/h", meter.TextRead.text);
        // The info line carries 60 after the 3600 s and the dose 0.94 μGy, the rate times one
        // hour; the Arabic words are matched as they stand.
        Assert.Equal("ﺖﻗﻮﻟﺍ 60 : 0 ﺔﻋﺮﺠﻟﺍ 0.94 μGy", meter.textInfo.text);
        Press(KeyCode.JoystickButton1);
        // JoystickButton1 drops exactly one marker, one metre in front of the player along +z, at
        // the player's height.
        AssertNear(PlayerAt + Vector3.forward, Markers().Single().transform.position);
        Press(KeyCode.JoystickButton2);
        // JoystickButton2 leaves for the menu scene.
        Assert.Equal("Trans_between", Host.LoadedScene);
    }

    [Fact]
    public void RandomSourceMeterReadsThePickedSource()
    {
        var meter = Load<MyGARRIREX2>("RadioActive2");
        // The player is moved before any frame, so the first reading already uses this spot.
        Scenes.Player.transform.position = new Vector3(0, 1, 2.5f);
        Frames(100);
        // The source strength is drawn at random on load, so only its range is checked.
        Assert.InRange(meter.SourceBq, 900, 4999);
        Assert.Matches("^Waste([1-9]|1[0-2])$", meter.RadioActive.tag);
        float d = Vector3.Distance(PlayerAt, meter.RadioActive.position);
        // This is the same law as the fixed meter, using the picked source's strength and distance
        // and one wall's e^-1.155.
        AssertClose(meter.SourceBq * 0.662f / (6 * d * d) * Mathf.Exp(-1.155f), meter.DoseRate);
        Assert.Equal(Math.Round(meter.DoseRate, 2) + " μGy/h", meter.TextRead.text);
    }

    [Fact]
    public void SurveyMeterReadsTheDeviceAndTracksWalkAndSpeed()
    {
        var meter = Load<MyGARRIREX3>("MyGARRIREX3");
        var locomotion = Scenes.Player.GetComponent<SmoothLocomotion>();
        Frames(1);
        float d = Vector3.Distance(meter.MeasurDevice.transform.position, meter.RadioActive.position);
        // Micro brings the shown rate back to μGy/h whatever unit was chosen; the distance is
        // taken from the device, not the player.
        AssertClose(4385 * 450f * 450f / (d * d) * Mathf.Exp(-1.155f), Micro(meter.DoseRate, meter.DoseUnit));
        // Loading this scene sets the side speed to 5.
        Assert.Equal(5, locomotion.StrafeSpeed);

        Host.SetAxis("Vertical", 1);
        Frames(60);
        Host.SetAxis("Vertical", 0);
        Press(KeyCode.JoystickButton0);
        // The walk lasts one second at the scene's speed; the readout text is compared 38 frames
        // after JoystickButton0, with its numbers and Arabic words taken as they stand.
        Frames(38);
        Assert.Equal("5 م || 22 ﺱ/ﻢﻛ", meter.textDistance.text);
        // The readout is placed 1 m ahead of the player and 0.2 m above.
        AssertNear(PlayerAt + new Vector3(0, 0.2f, 1), meter.ReadOut.transform.position);
        Press(KeyCode.JoystickButton1);
        // Here the marker sits 0.6 m below the player's height, unlike the fixed meter's marker at
        // player height.
        AssertNear(PlayerAt + new Vector3(0, -0.6f, 1), Markers().Single().transform.position);
        Press(KeyCode.JoystickButton2);
        Assert.Equal("Trans_between", Host.LoadedScene);
    }

    [Fact]
    public void ZoneSurveyBriefsAndShowsTheAccumulatedDoseForFiveSeconds()
    {
        var survey = Load<MyGARRIREX3_1>("MyGARRIREX3_1");
        Frames(1);
        Assert.True(survey.audioSource.isPlaying);
        // The briefing clip is one of three picked on load, and the Road object is shown only with
        // the first.
        Assert.Matches("^rad_m[123]$", survey.audioSource.clip.name);
        Assert.Equal(survey.audioSource.clip.name == "rad_m1", survey.Road.activeSelf);
        // The mission text ends with the 0.5 R/h line, a line in between, and a target rate that
        // is a multiple of 50 up to 400.
        Assert.Matches("\n0.5 Roentgen/h\n.*\n(50|100|150|200|250|300|350|400) Roentgen/h$", survey.MissionInfo.text);

        Frames(99);
        // The dose view starts after 100 frames; 100 frames later, at about 1.7 s, it still shows
        // the accumulated dose in μGy.
        survey.StartShowAccDose();
        Frames(100);
        Assert.Matches(@"^\d+(\.\d+)? μGy$", survey.TextRead.text);
        Frames(300);
        // 300 more frames put the check at about 6.7 s, past the five seconds, when the rate is
        // shown again.
        Assert.EndsWith(" μGy/h", survey.TextRead.text);
    }

    [Fact]
    public void ContainerMeterReadsItsClassRateThenDropsMarkerAndMovesTheRig()
    {
        var meter = Load<MyGARRIREXRiver>("RiverBox");
        // Placing the player at z = 3.3 sets up the ray that meets the container 0.2 m ahead.
        Scenes.Player.transform.position = new Vector3(0, 1, 3.3f);
        Frames(1);
        // The shown sprite tells the class: its index among the three class labels picks the range
        // for the drawn rate, 1–5, 5.1–500 or 501–2000 μGy/h.
        int level = Array.IndexOf(new[] { meter.RadlblClass1, meter.RadlblClass2, meter.RadlblClass3 }, meter.m_Image.sprite);
        Assert.InRange(meter.DoseRateuGy, new[] { 1f, 5.1f, 501f }[level], new[] { 5f, 500f, 2000f }[level]);
        // The ray enters the container 0.2 m ahead, so the distance is held at 0.14 m.
        AssertClose(meter.DoseRateuGy * 0.02f / (0.14f * 0.14f), Micro(meter.DoseRate, meter.DoseUnit));

        // The container's marker drops 1 m ahead of the player and 0.1 m below.
        Press(KeyCode.JoystickButton1);
        AssertNear(PlayerAt + new Vector3(0, -0.1f, 1), Markers().Single().transform.position);
        Press(KeyCode.JoystickButton0);
        // JoystickButton0 moves the player to a fixed point in the scene.
        AssertNear(new Vector3(245.6f, 28, 28), PlayerAt);
        Press(KeyCode.JoystickButton2);
        Assert.Equal("Trans_between", Host.LoadedScene);
    }

    [Fact]
    public void ChemicalDetectorLightsAgentAndLevelWhileInsideTheRegion()
    {
        var detector = Load<MyBBG3_chemistry>("MyBBG3_chemistry");
        // Lit lists the names of the enabled LEDs in LedList order, so the assertions also fix
        // that order.
        string[] Lit() => detector.LedList.Where(led => led.enabled).Select(led => led.name).ToArray();
        Frames(1);
        // At start only the power LED is on and the briefing plays.
        Assert.Equal(new[] { "Power" }, Lit());
        Assert.True(detector.audioSource.isPlaying);
        Assert.Matches("^wmission_chem[123]$", detector.audioSource.clip.name);
        Assert.Equal(detector.audioSource.clip.name == "wmission_chem1", detector.Road.activeSelf);

        // Moving only the device into the region, not the player, is enough to light the agent and
        // level LEDs and to sound the alarm.
        detector.MeasurDevice.transform.position = new Vector3(0, 1, 8);
        Frames(1);
        Assert.Matches("^Power (Blood|Blister|Nerve) (Low|Med|High)$", string.Join(" ", Lit()));
        Assert.True(detector.AlarmAudio.isPlaying);

        // Bringing the device back clears the agent and level LEDs, stops the alarm and hides the
        // alarm message.
        detector.MeasurDevice.transform.position = PlayerAt;
        Frames(1);
        Assert.Equal(new[] { "Power" }, Lit());
        Assert.False(detector.AlarmAudio.isPlaying);
        Assert.False(detector.AlarmMsg.activeSelf);
    }

    [Fact]
    public void HazMatLabelsTheRandomPlacardAndLeavesWithP()
    {
        var hazmat = Load<HazMat1>("HazMat1");
        Frames(1);
        // The placard sprite picked on load gives the index; eleven placards, 0 to 10, are
        // expected.
        int index = Array.IndexOf(hazmat.HazClip, hazmat.m_Image.sprite);
        Assert.InRange(index, 0, 10);
        // The label text must be the name at the same index, which ties the two arrays together by
        // position.
        Assert.Equal(hazmat.myStringArray[index], hazmat.Hazlbl.GetComponent<TextMesh>().text);
        Assert.Equal(("Explosive", "Gasoline"), (hazmat.myStringArray[0], hazmat.myStringArray[10]));
        Press(KeyCode.P);
        Assert.Equal("Trans_between", Host.LoadedScene);
    }

    [Fact]
    public void CameraShakesWithinTheAmountThenSettlesWhereItWas()
    {
        var camera = Load<CameraShake>("HazMat1").transform;
        var home = camera.localPosition;
        Frames(1);
        // One frame moves the camera off its home position, by no more than 0.1.
        Assert.NotEqual(home, camera.localPosition);
        Assert.InRange(Vector3.Distance(home, camera.localPosition), 0, 0.1f);
        Frames(10);
        // Ten frames later the camera is back exactly, not just near, so the shake must end by
        // restoring the saved position.
        Assert.Equal(home, camera.localPosition);
    }

    [Fact]
    public void ShakeCameraSetsTheAnimatorTrigger()
    {
        var projectile = Load<CameraShakeProjectile>("HazMat1");
        projectile.ShakeCamera();
        // Exactly one trigger, CameraShakeTrigger, is set on the animator.
        Assert.Equal(new[] { "CameraShakeTrigger" }, Host.Triggers(projectile.CamerShakeAnimator));
    }

    [Fact]
    public void SelectingAStretchedObjectMovesItsMeshToAScaledChild()
    {
        var fix = Load<FixNonUniformScale>("HazMat1");
        var crate = fix.gameObject;
        // The mesh and the two materials are captured to prove that they move to the child
        // unchanged.
        var mesh = crate.GetComponent<MeshFilter>().sharedMesh;
        var materials = new[] { new Material(), new Material() };
        crate.GetComponent<MeshRenderer>().sharedMaterials = materials;
        // Size and center are uneven so that each axis shows its scaling: (1, 2, 1) × (2, 1, 3)
        // should give (2, 2, 3), and (0.5, 0, 0.5) should give (1, 0, 1.5).
        var box = crate.GetComponent<BoxCollider>();
        (box.size, box.center) = (new Vector3(1, 2, 1), new Vector3(0.5f, 0, 0.5f));
        // As the editor does when the object is selected.
        typeof(FixNonUniformScale).GetMethod("OnDrawGizmosSelected", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fix, null);

        // The object's own scale becomes one, and its old scale, (2, 1, 3), goes to the new child
        // named Renderer.
        Assert.Equal(Vector3.one, crate.transform.localScale);
        Assert.Null(crate.GetComponent<FixNonUniformScale>());
        Assert.Null(crate.GetComponent<MeshFilter>());
        var child = crate.GetComponentInChildren<MeshRenderer>();
        Assert.Equal("Renderer", child.name);
        Assert.Equal(new Vector3(2, 1, 3), child.transform.localScale);
        Assert.Equal(materials, child.sharedMaterials);
        Assert.Same(mesh, child.GetComponent<MeshFilter>().sharedMesh);
        // The box keeps its world size and place: size and center times the old scale.
        Assert.Equal((new Vector3(2, 2, 3), new Vector3(1, 0, 1.5f)), (box.size, box.center));
    }

    [Fact]
    public void LightFollowsItsToggleEveryFrame()
    {
        var toggle = Load<LightToggle>("HazMat1");
        Frames(1);
        // The toggle starts on, so the first frame shows the light.
        Assert.True(toggle.LightSource.activeSelf);
        toggle.ToggleLight = false;
        Frames(1);
        Assert.False(toggle.LightSource.activeSelf);
        toggle.LightSource.SetActive(true);
        Frames(1);
        // Turning the light on by hand lasts only until the next frame, when the toggle's false
        // value wins again.
        Assert.False(toggle.LightSource.activeSelf);
    }

    [Fact]
    public void WindTurnsThePropellerArrowAndLabel()
    {
        var wind = Load<WinControl>("HazMat1");
        wind.WZ.windMain = 2;
        // A quarter second at wind 2 turns the propeller until its right axis points straight up.
        Host.Step(0.25f);
        AssertNear(new Vector3(0, 1, 0), wind.Propeller.transform.right);
        // 90.7° would tilt the forward axis by about 0.012, more than AssertNear's 0.001, so the
        // test holds only if the angle applied is 90.
        wind.UpdateDirection(90.7f);
        AssertNear(Vector3.right, wind.WZ.transform.forward);
        AssertNear(Vector3.right, wind.WindDir.transform.forward);
        wind.UpdateSliderText(2.5f);
        // The slider value becomes the label text as written.
        Assert.Equal("2.5", wind.LabelToUpdate.text);
    }

    [Fact]
    public void MarkerLeavesOnceItsTimeIsUp()
    {
        Load<MyGARRIREX>("RadioActive");
        Press(KeyCode.JoystickButton1);
        var marker = Markers().Single();
        Host.Step(9);
        // Unity's Object converts to false once destroyed, so these asserts check whether the
        // marker still exists: alive after 9 s, gone after a 10th.
        Assert.True(marker);
        Host.Step(1);
        Assert.False(marker);
        // Markers counts only active objects, and none is left.
        Assert.Empty(Markers());
    }
}
