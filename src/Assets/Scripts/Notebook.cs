/*
 * Builds and switches to a notebook room described in an XML file. Instantiate creates the room
 * and a back button. It turns each Button element into a general button and each BackgroundElement
 * element into a background element. The static initiated flag means the build happens on first
 * display only, and ReinitializeNotebook forces a rebuild. DisplayNotebook saves the current room
 * and inventory visibility before switching, and QuitNotebook restores them, so the two go in
 * pairs.
 */
using UnityEngine;
using System;
using System.Xml;

public class Notebook : VisualElement {
    /// <summary>
    /// All fields are static, so every Notebook component shares one saved room, inventory state
    /// and build flag.
    /// </summary>
    private static string _lastRoom;
    private static bool _displayInventory;
    private static bool initiated;
    private static int _pageDisplayed = 0;
	// Use this for initialization
	void Start () {
        // Any Notebook component starting clears the shared flag, so the next display rebuilds the
        // room.
        initiated = false;
	}
	
    public static void Instantiate(){
        BackButton _bb = (BackButton)GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(BackButton));
        _bb.Instantiate();
        
        string roomName = string.Empty;
        string sceneName = string.Empty;
        string texture = string.Empty;
        int x, y, w, h;
        string[] flags = new string[0];
        string hvtexture = string.Empty;
        string[] prerequisites = new string[0];
        string[] forbiddens = new string[0];
        string[] atLeastOne = new string[0];
        string[] items = new string[0];
        string[] missingFlags = new string[0];
        string[] rmflags = new string[0];
        int _Cursor = Util.HOVERICON_CURSOR_NONE;
        string av = string.Empty;
        string vv = string.Empty;
        Util.CreateRoom(Util.NOTEBOOK_ROOMNAME, true, false, false, new string[0], new string[0], -1);
        // A plain relative path, resolved against the working directory rather than through
        // Resources.
        XmlReader reader = XmlReader.Create("Assets/Scenes/Carnet.mimd");
        // Every node read, including end tags and whitespace, resets all values first. Attributes
        // never carry over between elements, and missing ones keep these defaults.
        while (reader.Read()) {
            roomName = null;
            sceneName = null;
            texture = null;
            flags = new string[0];
            _Cursor = Util.HOVERICON_CURSOR_NONE;
            x = 0; y = 0; w = 0; h = 0;
            hvtexture = null;
            prerequisites = new string[0];
            forbiddens = new string[0];
            atLeastOne = new string[0];
            missingFlags = new string[0];
            items = new string[0];
            rmflags = new string[0];
            av = null;
            vv = null;
            if (reader.IsStartElement("Button")) {
                // Int32.Parse throws on a non-integer value, which ends the build before initiated
                // is set.
                if (reader.GetAttribute("x") != null) { x = Int32.Parse(reader.GetAttribute("x")); }
                if (reader.GetAttribute("y") != null) { y = Int32.Parse(reader.GetAttribute("y")); }
                if (reader.GetAttribute("width") != null) { w = Int32.Parse(reader.GetAttribute("width")); }
                if (reader.GetAttribute("height") != null) { h = Int32.Parse(reader.GetAttribute("height")); }
                if (reader.GetAttribute("cursor") != null) { _Cursor = Util.GetCursorType(reader.GetAttribute("cursor")); }
                if (reader.GetAttribute("audio") != null) { av = reader.GetAttribute("audio"); }
                if (reader.GetAttribute("video") != null) { vv = reader.GetAttribute("video"); }
                // Lists are split on commas with no trimming, so "a, b" gives "a" and " b".
                if (reader.GetAttribute("items") != null) { items = reader.GetAttribute("items").Split(','); }
                if (reader.GetAttribute("flags") != null) { flags = reader.GetAttribute("flags").Split(','); }
                if (reader.GetAttribute("removeFlags") != null) { rmflags = reader.GetAttribute("removeFlags").Split(','); }
                if (reader.GetAttribute("prerequisites") != null) { prerequisites = reader.GetAttribute("prerequisites").Split(','); }
                if (reader.GetAttribute("forbidden") != null) { forbiddens = reader.GetAttribute("forbidden").Split(','); }
                if (reader.GetAttribute("missing") != null) { missingFlags = reader.GetAttribute("missing").Split(','); }
                if (reader.GetAttribute("atleastone") != null) { atLeastOne = reader.GetAttribute("atleastone").Split(','); }
                if (reader.GetAttribute("texture") != null) { texture = reader.GetAttribute("texture"); }
                if (reader.GetAttribute("hoveringTexture") != null) { hvtexture = reader.GetAttribute("hoveringTexture"); }
                if (reader.GetAttribute("newScene") != null) { sceneName = reader.GetAttribute("newScene");}
                // Destination rooms get a Carnet/ prefix, while scene names are passed unchanged.
                if (reader.GetAttribute("newRoom") != null) { roomName = "Carnet/" + reader.GetAttribute("newRoom"); }
                Util.AddGeneralButton(Util.NOTEBOOK_ROOMNAME, x, y, w, h, _Cursor, roomName, sceneName, prerequisites, forbiddens, av, vv, texture, hvtexture,null,false, flags, rmflags, items, missingFlags, atLeastOne);
            } else
                if (reader.IsStartElement("BackgroundElement")) {
                    if (reader.GetAttribute("x") != null) { x = Int32.Parse(reader.GetAttribute("x")); }
                    if (reader.GetAttribute("y") != null) { y = Int32.Parse(reader.GetAttribute("y")); }
                    if (reader.GetAttribute("width") != null) { w = Int32.Parse(reader.GetAttribute("width")); }
                    if (reader.GetAttribute("height") != null) { h = Int32.Parse(reader.GetAttribute("height")); }
                    // Only background textures get the Carnet/ prefix; button textures are used as
                    // written.
                    if (reader.GetAttribute("texture") != null) { texture = "Carnet/"+reader.GetAttribute("texture"); }
                    if (reader.GetAttribute("prerequisites") != null) { prerequisites = reader.GetAttribute("prerequisites").Split(','); }
                    if (reader.GetAttribute("forbidden") != null) { forbiddens = reader.GetAttribute("forbidden").Split(','); }
                    if (reader.GetAttribute("atleastone") != null) { atLeastOne = reader.GetAttribute("atleastone").Split(','); }
                    if (reader.GetAttribute("missing") != null) { missingFlags = reader.GetAttribute("missing").Split(','); }
                    Util.AddBackgroundElement(Util.NOTEBOOK_ROOMNAME, x, y, w, h, texture, prerequisites, forbiddens, atLeastOne, missingFlags);
                }
        }
        reader.Close();
        // The flag is set only after the whole file has been read without error.
        initiated = true;
    }

    public static void DisplayNotebook() {
        if (!IsInstantiated()) {
            Instantiate();
        }
        // Calling this twice without quitting saves the notebook room itself, so QuitNotebook
        // would stay in the notebook.
        _lastRoom = Util.GetCurrentRoom();
        _displayInventory = Util.IsInventoryDisplayed();
        Util.SetDisplayInventory(false);
        Util.HideObjectives();
        Util.SetCurrentRoom(Util.NOTEBOOK_ROOMNAME);
    }

    public static void QuitNotebook() {
        Util.DisplayObjectives();
        Util.SetCurrentRoom(_lastRoom);
        Util.SetDisplayInventory(_displayInventory);
    }

    public static bool IsInstantiated() {
        return initiated;
    }

    /// <summary>
    /// Only clears the flag; elements already added are not removed here.
    /// </summary>
    public static void ReinitializeNotebook() {
        initiated = false;
    }
}
