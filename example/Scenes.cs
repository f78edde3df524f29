/*
 * Builds a scene in three steps: it resets the shared lists, makes the player rig that every scene
 * shares, then adds the scene's own objects and scripts. Each object a script needs is recorded in
 * parts under the name of the field that should receive it. At the end, each public field of each
 * listed script whose name matches a key in parts is set to that value, whichever script declares
 * it. Scripts feeds Program's reflective calls, and Watch feeds the extra lines Program prints. An
 * unknown scene name throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using GARRIREX;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes in code, as the engine would load them from scene files (those are not
/// written): what each script's fields and tags need, around one shared player rig, with the
/// scripts' fields set by name as the engine sets them from a scene.
/// </summary>
public static class Scenes
{
    public static string Name;
    public static GameObject Player;
    public static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();
    /// <summary>Lines that tell what the texts and images of a scene don't show.</summary>
    public static readonly List<Func<string>> Watch = new List<Func<string>>();

    /// <summary>
    /// Holds objects waiting to be assigned, keyed by the name of the script field that receives
    /// them. A value whose type doesn't fit a field of that name makes SetValue throw.
    /// </summary>
    static readonly Dictionary<string, object> parts = new Dictionary<string, object>();

    public static void Build(string scene)
    {
        // Build removes no objects from the host. Program calls it only before the first frame and
        // after a scene load has emptied the host.
        Name = scene;
        Scripts.Clear();
        Watch.Clear();
        parts.Clear();

        Player = Make("Player", 0, 1, 0);
        parts["characterController"] = Player.AddComponent<CharacterController>();
        parts["PlayerCtrl"] = parts["XRRig"] = Player;
        Script<InputBridge>(Player);
        Script<SmoothLocomotion>(Player);
        // The camera is a child of Player at local (0, 0.7, 0), so it sits at world (0, 1.7, 0)
        // while the player is unrotated at (0, 1, 0).
        var camera = Make("Camera", 0, 0.7f, 0, Player);
        camera.AddComponent<Camera>();
        Script<CameraShake>(camera);
        var animator = camera.AddComponent<Animator>();
        // This field is set directly, because no key in parts carries its name.
        Script<CameraShakeProjectile>(camera).CamerShakeAnimator = animator;

        switch (scene)
        {
            case "Trans_between":
                Script<MyCode2>(Player);
                break;
            case "RadioActive":
                Box("Waste1", 1, 6, Vector3.one, "Waste1");
                Meter<MyGARRIREX>();
                break;
            case "RadioActive2":
                // x = i - 6.5 spreads the twelve boxes from -5.5 to 5.5, one unit apart and
                // centred on 0, all at z = 6.
                for (int i = 1; i <= 12; i++) Box("Waste" + i, i - 6.5f, 6, Vector3.one, "Waste" + i);
                Meter<MyGARRIREX2>();
                break;
            case "MyGARRIREX3":
                Box("Waste1", 1, 6, Vector3.one, "Waste1");
                Meter<MyGARRIREX3>();
                break;
            case "MyGARRIREX3_1":
                Box("Waste1", 1, 6, Vector3.one, "Waste1");
                Region("A_Region", 10, new Vector3(10, 4, 8));
                Region("B_Region", 12, new Vector3(4, 4, 4));
                parts["MissionInfo"] = Ui<Text>("MissionInfo");
                parts["Road"] = Make("Road", 0, 0, 5);
                Meter<MyGARRIREX3_1>();
                break;
            case "RiverBox":
                Box("Container", 0, 4, Vector3.one, "WasteContainer");
                parts["m_Image"] = Ui<Image>("RadLabel");
                for (int i = 1; i <= 3; i++) parts["RadlblClass" + i] = new Sprite { name = "RadlblClass" + i };
                Meter<MyGARRIREXRiver>();
                break;
            case "MyBBG3_chemistry":
                Region("Chem_Region", 8, new Vector3(6, 4, 4));
                parts["Road"] = Make("Road", 0, 0, 5);
                parts["AlarmMsg"] = Make("AlarmMsg", 0, 0, 0);
                var alarm = Make("Alarm", 0, 0, 0).AddComponent<AudioSource>();
                alarm.clip = new AudioClip { name = "alarm" };
                parts["AlarmAudio"] = alarm;
                var leds = new List<Image>();
                // The list keeps this order, so index 0 is Power and index 6 is High.
                foreach (string led in new[] { "Power", "Blood", "Blister", "Nerve", "Low", "Med", "High" }) leds.Add(Ui<Image>(led));
                parts["LedList"] = leds;
                Meter<MyBBG3_chemistry>();
                break;
            case "HazMat1":
                HazMat(camera, animator);
                break;
            default:
                throw new ArgumentException("No scene is named " + scene);
        }

        // Fields are filled once every script of the scene exists and before any Awake or Start,
        // which run only in the next Host.Step. Keys that match no field are ignored.
        foreach (var script in Scripts)
            foreach (var field in script.GetType().GetFields())
                if (parts.TryGetValue(field.Name, out var value)) field.SetValue(script, value);
    }

    static void HazMat(GameObject camera, Animator animator)
    {
        parts["m_Image"] = Ui<Image>("Placard");
        parts["Hazlbl"] = Make("Hazlbl", 0, 2, 5).AddComponent<TextMesh>().gameObject;
        parts["Fire"] = Make("Fire", -1, 0, 5);
        parts["Spill"] = Make("Spill", 1, 0, 5);
        // Makes eleven sprites, Placard1 to Placard11, so index i holds Placard(i + 1).
        var placards = new Sprite[11];
        for (int i = 0; i < placards.Length; i++) placards[i] = new Sprite { name = "Placard" + (i + 1) };
        parts["HazClip"] = placards;
        Script<HazMat1>(Player);
        Script<CameraShakeCaller>(Make("ShakeCaller", 0, 0, 0));

        var lamp = Make("Lamp", 0, 3, 2);
        Script<LightToggle>(lamp).ToggleLight = true;
        parts["LightSource"] = Make("Light", 0, 0, 0, lamp);

        var zone = Make("WindZone", 0, 0, 0).AddComponent<WindZone>();
        zone.windMain = 1;
        parts["WZ"] = zone;
        var arrow = Make("Arrow", 0, 0, 3);
        parts["WindDir"] = arrow;
        var propeller = Make("Propeller", 3, 2, 3);
        parts["Propeller"] = propeller;
        parts["LabelToUpdate"] = Ui<Text>("WindLabel");
        Script<WinControl>(Make("WindControls", 0, 0, 0));

        var crate = Make("Crate", 2, 0.5f, 4);
        crate.transform.localScale = new Vector3(2, 1, 3);
        crate.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "CrateMesh" };
        crate.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material { name = "CrateMaterial" } };
        var collider = crate.AddComponent<BoxCollider>();
        Script<FixNonUniformScale>(crate);

        Watch.Add(() => $"camera at {camera.transform.localPosition}, triggers: {string.Join(", ", Host.Triggers(animator))}");
        // Atan2 of forward.x over forward.z gives a heading from +z toward +x: forward (1, 0, 0)
        // reads 90. The propeller reads the angle of its right axis in the x-y plane, which is 0
        // while unrotated.
        Watch.Add(() => $"wind heading {Angle(zone.transform.forward.x, zone.transform.forward.z)}, arrow heading "
            + $"{Angle(arrow.transform.forward.x, arrow.transform.forward.z)}, propeller at {Angle(propeller.transform.right.y, propeller.transform.right.x)}");
        Watch.Add(() =>
        {
            // The crate's own MeshRenderer is found first; a child's is used only when the crate
            // has none.
            var mesh = crate.GetComponentInChildren<MeshRenderer>();
            return $"crate scale {crate.transform.localScale}, collider size {collider.size}, mesh on {mesh.name} at scale {mesh.transform.localScale}";
        });
    }

    /// <summary>The parts that the meters share: texts, marker, sounds, readout and device.</summary>
    static void Meter<T>() where T : MonoBehaviour, new()
    {
        // A 14 × 3 × 0.3 box at z = 3, tagged Wall, lies between the player at z = 0 and the boxes
        // placed at z = 4 or 6.
        Box("Wall", 0, 3, new Vector3(14, 3, 0.3f), "Wall");
        parts["TextRead"] = Ui<TMP_Text>("TextRead");
        parts["textInfo"] = Ui<Text>("textInfo");
        var marker = Make("Marker", 0, 0, 0);
        Script<destroyMe>(marker);
        parts["objectToSpawn"] = marker;
        parts["audioSource"] = Player.AddComponent<AudioSource>();
        parts["clip"] = new AudioClip { name = "drop" };
        var readOut = Make("ReadOut", 0, 0, 0);
        parts["ReadOut"] = readOut;
        parts["textDistance"] = Make("textDistance", 0, 0, 0, readOut).AddComponent<Text>();
        // A child of Player half a unit ahead, at world (0, 1, 0.5) while the player is unrotated.
        parts["MeasurDevice"] = Make("MeasurDevice", 0, 0, 0.5f, Player);
        Script<T>(Player);
    }

    public static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
    {
        var g = new GameObject(name);
        // The parent is set before the local position, so x, y and z are relative to the parent. A
        // null parent leaves the object at the root.
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Script<T>(GameObject g) where T : MonoBehaviour, new()
    {
        // Listing the script in Scripts is what lets Build fill its fields and Program call it.
        // Components added with AddComponent alone get neither.
        var script = g.AddComponent<T>();
        Scripts.Add(script);
        return script;
    }

    static T Ui<T>(string name) where T : Component, new() => Make(name, 0, 0, 0).AddComponent<T>();

    static BoxCollider Box(string name, float x, float z, Vector3 size, string tag)
    {
        var box = Make(name, x, 1, z).AddComponent<BoxCollider>();
        box.tag = tag;
        box.size = size;
        return box;
    }

    /// <summary>A region box with a renderer, which the scripts make invisible.</summary>
    static void Region(string name, float z, Vector3 size)
    {
        var region = Box(name, 0, z, size, "Untagged").gameObject;
        region.AddComponent<MeshRenderer>();
        parts[name] = region;
    }

    /// <summary>
    /// Gives whole degrees from -180 to 180; for example, Angle(1, 0) is atan2(1, 0) = 90.
    /// </summary>
    static double Angle(float y, float x) => Math.Round(Math.Atan2(y, x) * 180 / Math.PI);
}
