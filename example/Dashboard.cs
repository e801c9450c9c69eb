// The start: it does the engine's part for the dashboard scripts of src/. It builds the scene the
// scripts look up, with blank placeholders for art, sets the references a scene would set, then
// takes the user's commands from standard input, one a line, until it ends:
//   wait S           run S seconds of game time
//   click NAME       select the active object NAME and invoke its Button's onClick
//   set NAME VALUE   drag a Slider, pick a TMP_Dropdown's item, or set the Wavecircle's no1
//   type NAME TEXT   type each character into the phone-number field through its validator
//   show             print the screen
using System;
using System.Globalization;
using System.Reflection;
using Mapbox.Unity.Map;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scene the dashboard scripts look up, then plays the engine's part by turning each
/// input line into frames, clicks or value changes.
/// </summary>
public static class Dashboard
{
    /// <summary>
    /// Set only at the end of Build, so a "type" command can match only after Build has run.
    /// </summary>
    static GameObject phoneNumber;
    /// <summary>
    /// One validator instance serves every "type" command.
    /// </summary>
    static readonly TMP_InputValidator phoneNumberValidator = new TMP_PhoneNumberValidator();

    public static void Main()
    {
        Build();
        // Reads until standard input ends, when ReadLine returns null. Command logs its own
        // exceptions, so a bad line does not stop the loop, but Build's are not caught.
        for (string line; (line = Console.ReadLine()) != null;)
            Command(line);
    }

    public static void Build()
    {
        // Prefabs stay out of the scene, so Find never returns them; the scripts get copies
        // through Instantiate.
        var point = Engine.Prefab("Point");
        var marker = Engine.Prefab("Marker");
        Node("EventSystem").AddComponent<EventSystem>();
        var controller = Node("GameController");
        var dashboard = controller.AddComponent<SadoDashBoardController>();
        var ships = controller.AddComponent<ShipController>();
        // The "Ships" tag lets FindGameObjectsWithTag reach this holder; the three ship models sit
        // under it.
        var models = Node("Ships", null, "Ships");
        foreach (var model in new[] { "ShipHES", "ShipSDG", "ShipGDC" })
            Node(model, models);

        var mapObject = Node("Map");
        var map = mapObject.AddComponent<AbstractMap>();
        map.InitialZoom = 4.5f;
        map.ImageLayer.SetLayerSource("mapbox://styles/example-user/cld2ziprh000a01rwf2hpcbw6");
        // Set writes private serialized fields by reflection. Every script is given this same map
        // instance.
        Set(ships, "_map", map);
        var track = mapObject.AddComponent<GetDataController>();
        Set(track, "_map", map);
        Set(track, "pointPrefab", point);
        var spawn = mapObject.AddComponent<SpawnOnMap>();
        Set(spawn, "_map", map);
        Set(spawn, "_markerPrefab", marker);
        Node("Track", null, "Track");

        // The canvas is a child of the "Attribution" root, so its path is "Attribution/Canvas".
        var canvas = Node("Canvas", Node("Attribution"));
        var live = canvas.AddComponent<GetMethod>();
        Set(live, "_map", map);
        Set(live, "pointPrefab", point);
        Set(dashboard, "ExitButton", Node("ExitButton", canvas).AddComponent<Button>());
        Node("ShipName", Node("Titulo")).AddComponent<TextMeshProUGUI>();
        foreach (var code in new[] { "HES", "SDG", "GDC" })
        {
            var ring = Node("Selection" + code);
            // The ring's Button sits on the same object as its SelectShip, so "click SelectionHES"
            // invokes that button.
            ring.AddComponent<SelectShip>().selectRing = ring.AddComponent<Button>();
            Node("Sel" + code, ring).AddComponent<Image>();
        }

        // For Navigation, each field becomes
        // Navigation/SadoDataNavigation/Panel/Latitude/LatitudeData with a Text. Meteo and Tss
        // pass null, so their fields sit directly under SadoDataMeteo and SadoDataTss.
        Panel<NavigationPanelController>("Navigation", "Panel", "Latitude", "Longitude", "Speed", "Heading", "SOG", "COG", "Depth");
        Panel<MeteoPanelController>("Meteo", null, "AirTemperature", "AirHumidity", "AirPressure", "WindSpeed",
            "WindFromDirection", "WindSpeedGust", "WindFromDirectionGust", "SolarRadiation", "SolarRadiationPar");
        Panel<TssPanelController>("Tss", null, "Salinity", "Temperature", "Fluor", "Conductivity", "SigmaT");

        var menu = Node("Menu");
        menu.AddComponent<UWController>();
        menu.AddComponent<AutoCenterController>();
        Set(menu.AddComponent<SatelliteController>(), "_map", map);
        // Each Switch call adds, for example, Menu/Panel/Nav/ToggleNavigation/Navigation_Switch_On
        // and Navigation_Switch_Off buttons.
        var switches = Node("Panel", menu);
        Switch(switches, "Nav", "ToggleNavigation", "Navigation");
        Switch(switches, "Met", "ToggleMeteo", "Meteo");
        Switch(switches, "T", "ToggleTss", "Tss");
        Switch(switches, "AutoCenter", "ToggleAutoCenter", "AutoCenter");
        Switch(switches, "Satellite", "ToggleSatellite", "Sat");

        var zoom = Node("Zoom");
        Set(zoom.AddComponent<ZoomController>(), "_map", map);
        var slider = Node("SliderZoom", zoom).AddComponent<Slider>();
        // "set SliderZoom VALUE" assigns the number directly, within this 1 to 20 range or not.
        slider.minValue = 1;
        slider.maxValue = 20;
        Node("ZoomInButton", zoom).AddComponent<Button>();
        Node("ZoomOutButton", zoom).AddComponent<Button>();

        var wave = Node("Wave").AddComponent<Wavecircle>();
        wave.wave = Node("WavePoint", wave.gameObject).transform;
        wave.s = Node("WaveStart", wave.gameObject).transform;
        wave.e = Node("WaveEnd", wave.gameObject).transform;
        // Puts WaveEnd 100 units along x from WaveStart, which stays at the origin.
        wave.e.localPosition = new Vector3(100, 0, 0);
        wave.theText = Node("WavePercent", wave.gameObject).AddComponent<Text>();

        var samples = Node("Samples");
        var sample = samples.AddComponent<DropdownSample>();
        Set(sample, "text", Node("SampleText", samples).AddComponent<TextMeshProUGUI>());
        Set(sample, "dropdownWithoutPlaceholder", Node("DropdownWithoutPlaceholder", samples).AddComponent<TMP_Dropdown>());
        var withPlaceholder = Node("DropdownWithPlaceholder", samples).AddComponent<TMP_Dropdown>();
        // -1 marks the placeholder dropdown as having no item picked.
        withPlaceholder.value = -1;
        Set(sample, "dropdownWithPlaceholder", withPlaceholder);
        // Lets "click SampleButton" run the sample's handler.
        Node("SampleButton", samples).AddComponent<Button>().onClick.AddListener(sample.OnButtonClick);
        phoneNumber = Node("PhoneNumber", samples);
        // Starts the text as empty rather than null, because "type" reads its Length for the
        // caret.
        phoneNumber.AddComponent<TextMeshProUGUI>().text = "";
    }

    public static void Command(string line)
    {
        // Splits into at most three parts, so in "type PhoneNumber 555 1234" the third part keeps
        // "555 1234" with its space.
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // Find sees only active objects in the scene and accepts paths such as "Zoom/SliderZoom".
        var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        try
        {
            // A blank or whitespace-only line splits to nothing and is ignored.
            switch (words.Length > 0 ? words[0] : "")
            {
                case "":
                    return;
                case "wait":
                    // A missing argument or a malformed number throws, and the catch below logs
                    // it.
                    Engine.Run(Number(words[1]));
                    return;
                case "show":
                    Console.Write(Engine.Screen());
                    return;
                case "click" when target?.GetComponent<Button>() is Button button:
                    EventSystem.current.SetSelectedGameObject(target);
                    button.onClick.Invoke();
                    return;
                // The guards are tried in order, so an object with both a Slider and a
                // TMP_Dropdown is set as a Slider.
                case "set" when target?.GetComponent<Slider>() is Slider slider:
                    slider.value = Number(words[2]);
                    return;
                case "set" when target?.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown:
                    // The cast truncates, so "set DropdownWithPlaceholder 2.7" picks item 2.
                    dropdown.value = (int)Number(words[2]);
                    return;
                case "set" when target?.GetComponent<Wavecircle>() is Wavecircle wave:
                    wave.no1 = Number(words[2]);
                    return;
                case "type" when target != null && target == phoneNumber:
                    var field = target.GetComponent<TMP_Text>();
                    var text = field.text;
                    // The caret starts at the end of the current text, so each typed character is
                    // validated as if appended.
                    var caret = text.Length;
                    foreach (var ch in words[2])
                        phoneNumberValidator.Validate(ref text, ref caret, ch);
                    field.text = text;
                    return;
            }
            // Reached when no case matched, such as a name that is not found or a click on an
            // object without a Button.
            Console.Error.WriteLine("Unknown command or name: " + line);
        }
        catch (Exception e)
        {
            // The error goes to the player log on standard error, and the next line is still read.
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses in any locale and "0,5" throws.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Node(string name, GameObject parent = null, string tag = null)
    {
        var node = new GameObject(name);
        // SetParent keeps the world position; the new node is at the origin, so it stays there.
        if (parent != null)
            node.transform.SetParent(parent.transform);
        if (tag != null)
            node.tag = tag;
        return node;
    }

    /// <summary>A reference that the scene sets in a script's serialized field.</summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);

    /// <summary>A layer object holding SadoData{layer}, with a FieldData text under each field and Last/LastUDP.</summary>
    static void Panel<T>(string layer, string inner, params string[] fields) where T : MonoBehaviour, new()
    {
        // The layer object is a new scene root, and the controller of type T sits on its SadoData
        // child.
        var data = Node("SadoData" + layer, Node(layer));
        data.AddComponent<T>();
        var holder = inner == null ? data : Node(inner, data);
        foreach (var field in fields)
            Node(field + "Data", Node(field, holder)).AddComponent<Text>();
        // Each panel also gets Last/LastUDP text beside its fields.
        Node("LastUDP", Node("Last", holder)).AddComponent<Text>();
    }

    static void Switch(GameObject panel, string group, string toggle, string prefix)
    {
        var holder = Node(toggle, Node(group, panel));
        Node(prefix + "_Switch_On", holder).AddComponent<Button>();
        Node(prefix + "_Switch_Off", holder).AddComponent<Button>();
    }
}
