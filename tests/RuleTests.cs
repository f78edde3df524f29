/*
 * Checks the rules the scene scripts rest on, mostly as theories whose rows each rebuild a scene
 * through SceneTest and step the shared Host. The rules cover menu keys and scene loads, which
 * tagged colliders weaken a rate and by how much, unit choice by size, the speed floor, zone
 * rates, walked distance, detector LEDs, the protection warning and two edge cases. Each row
 * starts from a cleared Host, so a change made in one row, such as retagging the wall or adding a
 * collider, does not carry over. Non-public fields are set by reflection where play cannot reach a
 * case.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GARRIREX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    [Theory]
    [InlineData(KeyCode.P, "Trans_between")]
    [InlineData(KeyCode.Alpha1, "RadioActive")]
    [InlineData(KeyCode.Alpha2, "RadioActive2")]
    [InlineData(KeyCode.Alpha3, "RiverBox")]
    [InlineData(KeyCode.Alpha4, "HazMat1")]
    public void EachSceneKeyOfTheMenuLoadsItsScene(KeyCode key, string scene)
    {
        Load<MyCode2>("Trans_between");
        Press(key);
        Assert.Equal(scene, Host.LoadedScene);
        // After the load the menu's objects are gone, so nothing of the menu carries into the next
        // scene.
        Assert.Empty(Host.Objects);
    }

    [Theory]
    [InlineData("Wall", 1, 1.155f)]
    [InlineData("Building", 1, 1.155f)]
    [InlineData("Iron", 1, 3.275f)]
    [InlineData("Air", 1, 0.056f)]
    [InlineData("Lead", 1, 8.2f)]
    [InlineData("Untagged", 1, 0f)]
    [InlineData("Iron", 2, 6.55f)]
    public void EachTaggedColliderOnTheLineAttenuatesTheRate(string tag, int walls, float exponent)
    {
        var meter = Load<MyGARRIREX3>("MyGARRIREX3");
        // The scene's one wall is retagged, so only the tag changes between rows.
        GameObject.FindGameObjectWithTag("Wall").tag = tag;
        if (walls == 2)
        {
            // The second wall, 14 × 3 × 0.3 at z = 4.5, also lies on the line, and the exponents
            // add: 2 × 3.275 = 6.55 for two Iron walls.
            var second = Scenes.Make("Wall2", 0, 1, 4.5f).AddComponent<BoxCollider>();
            second.size = new Vector3(14, 3, 0.3f);
            second.tag = tag;
        }
        Frames(1);
        float d = Vector3.Distance(meter.MeasurDevice.transform.position, meter.RadioActive.position);
        // Untagged gives exponent 0, a factor of 1, so only tagged colliders weaken the rate.
        AssertClose(4385 * 450f * 450f / (d * d) * Mathf.Exp(-exponent), Micro(meter.DoseRate, meter.DoseUnit));
    }

    [Theory]
    [InlineData(-10f, "μGy/h")]
    [InlineData(4f, "μGy/h")]
    [InlineData(5.9f, "mGy/h")]
    [InlineData(5.998f, "Gy/h")]
    public void RatesShowInTheUnitOfTheirSizeAndLowOnesAsBackground(float z, string unit)
    {
        var meter = Load<MyGARRIREX>("RadioActive");
        // The player is placed at x = 1 at the given z, and the distance used is 6 - z.
        Scenes.Player.transform.position = new Vector3(1, 1, z);
        Frames(1);
        float d = 6 - z;
        // Worked: z = 4 gives d = 2 and 662/24 ≈ 27.6 μGy/h with no wall; z = 5.9 gives d = 0.1
        // and about 11,033 μGy/h, shown in mGy/h; z = 5.998 gives d = 0.002 and about 2.76 × 10^7
        // μGy/h, shown in Gy/h. Below z = 3 the wall factor applies.
        float rate = 1000 * 0.662f / (6 * d * d) * (z < 3 ? Mathf.Exp(-1.155f) : 1);
        Assert.Equal(unit, meter.DoseUnit);
        // z = -10 gives d = 16 and about 0.14 μGy/h, at or below 0.5, so only a background value
        // between 0.1 and 0.8 is expected.
        if (rate <= 0.5f)
            Assert.InRange(meter.DoseRate, 0.1f, 0.8f);
        else
            AssertClose(rate, Micro(meter.DoseRate, meter.DoseUnit));
    }

    [Fact]
    public void SpeedStepsDownToAFloorOfOne()
    {
        var locomotion = Load<SmoothLocomotion>("MyGARRIREX3");
        Frames(1);
        for (int i = 0; i < 6; i++) Press(KeyCode.JoystickButton3);
        // Both the forward and the side speed stop at 1; the side speed started at 5 in this
        // scene.
        Assert.Equal((1f, 1f), (locomotion.MovementSpeed, locomotion.StrafeSpeed));
    }

    [Theory]
    [InlineData(0f, "outside")]
    [InlineData(7f, "A")]
    [InlineData(11f, "both")]
    public void ZoneRatesFollowTheRegionsThatHoldDeviceAndPlayer(float z, string regions)
    {
        var survey = Load<MyGARRIREX3_1>("MyGARRIREX3_1");
        Scenes.Player.transform.position = new Vector3(0, 1, z);
        // A full hour passes, so the dose in the info text equals the average rate.
        for (int i = 0; i < 100; i++) Host.Step(36);
        // The target rate from the mission text is turned into μGy/h at 8770 per R/h, so 50 R/h
        // gives 438,500.
        int b = int.Parse(Regex.Match(survey.MissionInfo.text, @"(\d+) Roentgen/h$").Groups[1].Value) * 8770;
        // Region A alone gives about 0.5 × 8770 = 4385 μGy/h, hence 4300–4500; in both regions the
        // target rate holds within 200; outside, only background is expected.
        var (low, high) = regions == "outside" ? (0.1f, 0.5f) : regions == "A" ? (4300f, 4500f) : (b - 200f, b + 200f);
        Assert.InRange(Micro(survey.TextRead.text), low, high);
        // The player's dose over the hour, with a rate at or below 0.5 counted as 0.5.
        string[] info = survey.textInfo.text.Split(' ');
        // The second-to-last word of the info text is the dose; the 0.5 floor lifts the outside
        // range to exactly 0.5.
        Assert.InRange(float.Parse(info[info.Length - 2]), Math.Max(low, 0.5f), Math.Max(high, 0.5f));
    }

    [Theory]
    [InlineData("MyGARRIREX3")]
    [InlineData("MyGARRIREX3_1")]
    [InlineData("MyBBG3_chemistry")]
    public void StandingStillWalksNoDistanceWithTheControllerOnAnOffsetChild(string scene)
    {
        Scenes.Build(scene);
        UnityEngine.Object.DestroyImmediate(Scenes.Player.GetComponent<CharacterController>());
        // The controller now sits on a child 1 m ahead along z, and standing still must still read
        // 0 m.
        Scenes.Make("Body", 0, 0, 1, Scenes.Player).AddComponent<CharacterController>();
        Frames(100);
        Assert.StartsWith("0 م", Host.Objects.Single(g => g.name == "textDistance").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData(1, "Blood", "Low")]
    [InlineData(2, "Blister", "Med")]
    [InlineData(3, "Nerve", "High")]
    public void EachAgentAndLevelLightsItsLed(int id, string agent, string level)
    {
        var detector = Load<MyBBG3_chemistry>("MyBBG3_chemistry");
        Frames(1);
        foreach (string field in new[] { "GasID", "GasAlarm" })
            typeof(MyBBG3_chemistry).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(detector, id);
        detector.MeasurDevice.transform.position = new Vector3(0, 1, 8);
        Frames(1);
        // The order Power, agent, level follows LedList.
        Assert.Equal(new[] { "Power", agent, level }, detector.LedList.Where(led => led.enabled).Select(led => led.name));
    }

    [Fact]
    public void EnteringUnprotectedLatchesTheWarningThatProtectionFirstPrevents()
    {
        var detector = Load<MyBBG3_chemistry>("MyBBG3_chemistry");
        detector.ChangeProtectionState(true);
        Scenes.Player.transform.position = new Vector3(0, 1, 8);
        Frames(1);
        // Entering while protected raises no warning.
        Assert.False(detector.AlarmMsg.activeSelf);

        detector.ChangeProtectionState(false);
        Frames(1);
        Assert.True(detector.AlarmMsg.activeSelf);
        // Dropping protection inside the region latches the warning 1 m above and 1 m ahead of the
        // player at (0, 1, 8).
        AssertNear(new Vector3(0, 2, 9), detector.AlarmMsg.transform.position);

        Scenes.Player.transform.position = new Vector3(0, 1, 0);
        detector.ChangeProtectionState(true);
        Frames(1);
        // Leaving and protecting again does not clear the warning, and the message keeps following
        // the player, now at (0, 2, 1).
        Assert.True(detector.AlarmMsg.activeSelf);
        AssertNear(new Vector3(0, 2, 1), detector.AlarmMsg.transform.position);
    }

    [Fact]
    public void HazMatWithoutPlacardsOnlyWarns()
    {
        var hazmat = Load<HazMat1>("HazMat1");
        hazmat.HazClip = new Sprite[0];
        var log = new StringWriter();
        var stderr = Console.Error;
        // The error stream is captured so the warning can be read, and it is restored in finally
        // so a failing frame cannot leave it redirected for later tests.
        Console.SetError(log);
        try { Frames(1); }
        finally { Console.SetError(stderr); }
        Assert.Contains("The array 'items' is empty.", log.ToString());
        Assert.Null(hazmat.m_Image.sprite);
        // With no placards nothing is shown: the sprite and the label text stay null.
        Assert.Null(hazmat.Hazlbl.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void UnitScaleIsLeftAsItIs()
    {
        var fix = Load<FixNonUniformScale>("HazMat1");
        fix.transform.localScale = Vector3.one;
        // A scale of one is uneven on no axis, so MakeUniform changes nothing: the renderer stays
        // and the box keeps size one.
        fix.MakeUniform();
        Assert.NotNull(fix.GetComponent<MeshRenderer>());
        Assert.Equal(Vector3.one, fix.GetComponent<BoxCollider>().size);
    }
}
