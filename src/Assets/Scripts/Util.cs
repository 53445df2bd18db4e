using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Static helpers that build a scene. Every element is added as a component on the single object
/// named SCENEMANAGER_NAME, and if that object is missing, GameObject.Find returns null and these
/// calls throw.
/// </summary>
public class Util : MonoBehaviour
{
    // replace the name trick by a boolean
    private  static bool _displayOptionInScene;

    // replace the name trick by enumeration
    private static string _currentRoom = string.Empty;
    private static string _currentScene = string.Empty;
    private static string _sceneBeforeOption = string.Empty;
    private static bool _displayInventoryBeforeOptions = false;

    // declare all depths used
    public static int DEPTH_SKIP = 1;
    /// <summary>
    /// Each depth is one more than the one before, from DEPTH_SKIP = 1 up to DEPTH_LAYER = 7. In
    /// Unity's GUI a lower depth draws on top, so skip is the frontmost and layer the backmost.
    /// </summary>
    public static int DEPTH_SUBTITLES = DEPTH_SKIP + 1;
    public static int DEPTH_FRONT = DEPTH_SUBTITLES + 1; // video
    public static int DEPTH_NOTEBOOK = DEPTH_FRONT + 1;
    public static int DEPTH_BUTTON = DEPTH_NOTEBOOK + 1;
    public static int DEPTH_BACKGROUND = DEPTH_BUTTON + 1; // images
    public static int DEPTH_LAYER = DEPTH_BACKGROUND + 1; // arrows background, objects in levels

    // replace the name trick by a enumeration
    public static int HOVERICON_CURSOR_NONE = -1;
    /// <summary>
    /// These codes are what GetCursorType returns. HOVERICON_CURSOR_NONE (-1) also means no helper
    /// arrow is drawn.
    /// </summary>
    public static int HOVERICON_CURSOR_HAND = 0;
    public static int HOVERICON_CURSOR_ZOOM = 1;
    public static int HOVERICON_CURSOR_UP = 2;
    public static int HOVERICON_CURSOR_DOWN = 3;
    public static int HOVERICON_CURSOR_LEFT = 4;
    public static int HOVERICON_CURSOR_RIGHT = 5;
    public static int HOVERICON_CURSOR_BLOCKED = 6;

    // declare path to cursor textures as constants
    public static string HOVERICON_CURSOR_HAND_PATH = "Cursors/Hand";
    public static string HOVERICON_CURSOR_ZOOM_PATH = "Cursors/Zoom";
    public static string HOVERICON_CURSOR_UP_PATH = "Cursors/ArrowUp";
    public static string HOVERICON_CURSOR_DOWN_PATH = "Cursors/ArrowDown";
    public static string HOVERICON_CURSOR_LEFT_PATH = "Cursors/ArrowLeft";
    public static string HOVERICON_CURSOR_RIGHT_PATH = "Cursors/ArrowRight";
    public static string HOVERICON_CURSOR_NONE_PATH = "Cursors/Normal";
    public static string HOVERICON_CURSOR_BLOCKED_PATH = "Cursors/Blocked";

    /// <summary>
    /// Must match the scene manager object's name exactly, because every lookup goes through
    /// GameObject.Find.
    /// </summary>
    public static string SCENEMANAGER_NAME = "Scene Manager";
    /// <summary>
    /// Used both as the room name and, through CreateRoom, as the room's texture name.
    /// </summary>
    public static string NOTEBOOK_ROOMNAME = "Carnet/carnet_loop";

    private static int _globalScore = 0;
    private static int _starScore = 0;

    // all the Objectives are here, they'll be displayed after a special button's call
    private static ArrayList objectives = new ArrayList();

    // all the help in the scene are here, they'll be displayed after a special button's call.
    private static ArrayList _helps = new ArrayList();

    public static void SetSceneBeforeOption(string s)
    {
        _sceneBeforeOption = s;
    }

    public static string GetSceneBeforeOption()
    {
        return _sceneBeforeOption;
    }

    public static void SetDisplayInventoryBeforeOption(bool b)
    {
        _displayInventoryBeforeOptions = b;
    }

    public static bool GetDisplayInventoryBeforeOption()
    {
        return _displayInventoryBeforeOptions;
    }

    public static void SetGlobalScore(int score)
    {
        _globalScore = score;
    }

    public static int GetGlobalScore()
    {
        return _globalScore;
    }

    public static void SetStarScore(int score)
    {
        _starScore = score;
    }

    public static int GetStarScore()
    {
        return _starScore;
    }

    /// <summary>
    /// Help pages are kept in _helps as well as added to the scene manager. ConvertFlags rewrites
    /// the caller's arrays in place.
    /// </summary>
    public static void AddHelpPage(string texture, string[] prerequisites, string[] forbids, string[] atleastOne, string[] missing, string roomName)
    {
        HelpPopUp tmp = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(HelpPopUp)) as HelpPopUp;

        tmp.SetTexture(texture);
        tmp.SetPrerequisites(FlagList.ConvertFlags(prerequisites)); 
        tmp.SetForbiddens(FlagList.ConvertFlags(forbids));
        tmp.SetAtLeastOneFlag(FlagList.ConvertFlags(atleastOne));
        tmp.SetMissingFlags(FlagList.ConvertFlags(missing));
        tmp.SetRoomName(roomName);

        _helps.Add(tmp);
    }

    //----------------------------------------------------------------
    // Method : AddFlags
    // Param : string table[]   a list of strings, it's the flags to be inserted
    //
    // foreach string -> FlagList.AddFlag
    //----------------------------------------------------------------
    public static void AddFlags(string[] flags)
    {
        // the static class FlagList has this function or the count one.
        FlagList.AddFlags(flags);
    }

    //----------------------------------------------------------------
    // Method : RemoveFlags
    // Param : string table[]   a list of strings, it's the flags to be removed
    //
    // foreach string -> FlagList.RemoveFlag
    //----------------------------------------------------------------
    public static void RemoveFlags(string[] flags)
    {
        // the static class FlagList has this function or the count one.
        FlagList.RemoveFlags(flags);
    }

    //----------------------------------------------------------------
    // Method : AddFlag
    // Param : string flag
    //
    // FlagList.AddFlag
    //----------------------------------------------------------------
    public static void AddFlag(string flag)
    {
        // the static class FlagList has this function
        FlagList.AddFlag(flag);
    }

    //----------------------------------------------------------------
    // Method : RemoveFlag
    // Param : string flag
    //
    // FlagList.RemoveFlag 
    // please see : Notebook.CreateNotebook for example.
    //----------------------------------------------------------------
    public static void RemoveFlag(string flag)
    {
        print("removing : " + flag);
        FlagList.RemoveFlag(flag);

    }

    //----------------------------------------------------------------
    // Method : CheckFlag
    // Param : string flag
    //
    // if (FlagList.CheckFlag) return true, else return false.
    // please see : Notebook.CreateNotebook for example.
    //----------------------------------------------------------------
    public static bool CheckFlag(string flag)
    {
        // the static class FlagList has this function
        return FlagList.CheckFlag(flag);
    }

    //----------------------------------------------------------------
    // Method : SetCurrentScene
    // Param : string scene
    //
    // current scene = scene. tells the OmniButton.cs to play the 
    // current _startScene when clicked.
    //----------------------------------------------------------------
    public static void SetCurrentScene(string scene)
    {
        _currentScene = scene;
    }

    //----------------------------------------------------------------
    // Method : CreateRoom
    // Params : string name     the takes name.png/jpg, it's obligatory
    //          bool loop       set to true if you want the background to loop
    //          bool autoreset  atm, it does nothing. might be delete later
    //          bool autosave   set to true if you want to save the progression in this room (set to false when dev)
    //          string[] flags  a list of flag that need to be checked to display this room
    //          --do it for only one flag
    //
    // preconditions : the room's name it the same as the texture's name in ressources/resources/images
    // postcondition : adding of the background Element type of resource =  room
    //----------------------------------------------------------------
    public static void CreateRoom(string name, bool loop, bool autoreset, bool autosave, string[] flags, string[] deactivate, int displayHelp)
    {
        // getting the sceneManager
        BackgroundLayer tmp = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(BackgroundLayer)) as BackgroundLayer;
        
        // getting the texture, the width and the height.
        tmp.SetTexture(name);

        // setting the name
        tmp.SetRoomName(name);

        // setting the room buckle, if you want to go back on the first hand
        tmp.SetLoopVideo(loop);

        // setting if the room reset all the flags when changing room.
        tmp.SetAutoSave(autosave);

        //Help pages
        tmp.DisplayHelp(displayHelp);

        // Unlike most builders here, these flag arrays are stored without FlagList.ConvertFlags,
        // so they must already hold the stored flag strings. The room name is also the texture
        // name.
        tmp.SetFlagsToActivate(flags);
        tmp.SetFlagsToDeactivate(deactivate);

	}

    //----------------------------------------------------------------
    // Method : AddBackgroundElement
    // Params : string room     the room name where the buttons will be displayed
    //          int x           position
    //          int y           position
    //          int width       width of the area to display the texture
    //          int height      height of the area to display the texture
    //          string texture  name of the texture to be put on the element chosen
    //
    // preconditions :  the room need to have been created
    //                  the texture need to be named the same as the room, except with the extension .png or .jpg
    // postcondition : adding of the background Element type of resource =  BackgroundElement
    //----------------------------------------------------------------
    public static void AddBackgroundElement(string room, int x, int y, int width, int height, string texture,
                                                 string[] prerequisites, string[] forbids, string[] atleastOne, string[] missing)
    {

        // getting the sceneManager
        BackgroundElement tmp = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(BackgroundElement)) as BackgroundElement;
        // setting the size
        tmp.Settings(x, y, width, height);
        // setting the room on which it gonna be displayed
        tmp.SetRoomName(room);
        // Converts the flags in place before storing them, so short names like "keys" work.
        tmp.SetPrerequisites(FlagList.ConvertFlags(prerequisites));
        tmp.SetForbiddens(FlagList.ConvertFlags(forbids));
        tmp.SetMissingFlags(FlagList.ConvertFlags(missing));
        tmp.SetAtLeastOneFlag(FlagList.ConvertFlags(atleastOne));
        tmp.SetTexture(texture);
        
    }


    /*
     * name : AddHiddenObjectRoom
     * return type : none
     * params : 
     * string name : texture name ( with the extension)
     * int minToWin : min of objects to find
     * int maxInRoom : max of objects to have
     * bool displayNames : want to display the name of the objects of not
     * string nextRoom : needed for the Map definition updated
     * string flags : list of flags to remove related to this room
     * 
     * precondition : define all the objects that can be displayed
     * define all the help pages through the method 'AddHelpPageForHiddenObjectRoom'
     * postcondition : displayed these objects 
     * 
     * */
    public static void AddHiddenObjectRoom(string name, int minToWin, int maxInRoom, bool displayNames, string nextRoom, string nextScene, string[] flags, string[] removeFlags, bool autosave, int displayHelp)
    {
        // When names are displayed, the help component is created and attached before the room's
        // own settings.
        HiddenObjectRoom tmp = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(HiddenObjectRoom)) as HiddenObjectRoom;

        if (displayNames)
        {
            HiddenObjectHelp help = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(HiddenObjectHelp)) as HiddenObjectHelp;
            tmp.SetHiddenObjectHelp(help);
            help.Instantiate();
            help.SetRoomName(name);
        }

        // helps displayed.
        tmp.DisplayHelp(displayHelp);

        flags = FlagList.ConvertFlags(flags);
        removeFlags = FlagList.ConvertFlags(removeFlags);
        
        tmp.SetTexture(name);
        tmp.SetRoomName(name);
        tmp.SetNextRoom(nextRoom);
        tmp.SetNextScene(nextScene);
        tmp.SetMinToWin(minToWin);
        tmp.SetFlags(flags);
        tmp.SetFlagsToDeactivate(removeFlags);
        tmp.SetMaxObjectDisplayed(maxInRoom);
        tmp.SetDisplayNamesInRoom(displayNames);
        tmp.SetAutoSave(autosave);
    }

    //----------------------------------------------------------------
    // Method : AddHiddenObject
    // Params : string room         name of the room to add the hidden object
    //          int x               position
    //          int y               position
    //          int width           of the texture to display (can be different, the width and height are the same for the collider)
    //          int height          
    //          string texture      name of the object
    //          string texturePath  path in ressources
    //
    // precondition : the room need to be defined in this scene, through AddHiddenObjectRoom
    //                the texture must exists.
    // postcondition : all the necessary variables are initialized and set; the object can bee added with its texture.
    //----------------------------------------------------------------
    public static void AddHiddenObject(string room, int x, int y, int width, int height, string texture, bool mandatory, string objectName)
    {
        // Adds the object to every hidden-object room with that name. If the room has not been
        // created yet, nothing is added.
        HiddenObjectRoom[] list = GameObject.Find(SCENEMANAGER_NAME).GetComponents<HiddenObjectRoom>();

        foreach (HiddenObjectRoom tmp in list)
        {
            if(room == tmp.GetRoomName())
            {
                tmp.AddObject(x, y, width, height, texture, mandatory, objectName);
            }
        }
    }


    //----------------------------------------------------------------
    // Method : DisplayNotebookPage
    // Params : int pageNumber      pagenumber to display
    //
    // precondition : flags were given and checked or not, it depends on the developper
    // postcondition : open the notebook at page "pageNumber"
    //----------------------------------------------------------------
    public static void DisplayNotebookPage(int pageNumber)
    {
    }

    /// <summary>
    /// Builds the notebook on first use, then switches to it.
    /// </summary>
    public static void DisplayNotebook()
    {
        Notebook.DisplayNotebook();
    }

    //----------------------------------------------------------------
    // Method : PlayFrontVideo
    // Params : string videoName    name in ressources
    //
    // precondition : the video exists.
    // postcondition : the video "videoName" is playing.
    //----------------------------------------------------------------
    public static void PlayFrontVideo(string videoName)
    {
        // The video plays in whatever room is current.
        FrontVideo tmp =  GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(FrontVideo)) as FrontVideo;
        tmp.ChangeTexture(videoName);

        tmp.SetRoomName(Util.GetCurrentRoom());
        // because of the play() method, it gives back to the skip button
        // the ability to destroy and to play the next scene correctly
        (GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager).GetSkipButton().setFrontVideo(tmp);
    }

    //----------------------------------------------------------------
    // Method : SetDisplayInventory
    // Params : bool disp       tells if the inventory must be displayed
    //
    // precondition : the current scene must be defined as level, through the DevTool unity
    // postcondition : the inventory will be displayed if it's in a level
    //----------------------------------------------------------------
    public static void SetDisplayInventory(bool disp)
    {
        // Throws if the scene manager object is absent.
        SceneManager sceneManager = GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager;
        sceneManager.SetDisplayInventory(disp);
    }



    //return true is currently displayed, else false
    //----------------------------------------------------------------
    // Method : IsInventoryDisplayed
    // Params : 
    //
    // precondition : none
    // postcondition : return true if the inventory is displayed, else return false
    //----------------------------------------------------------------
    public static bool IsInventoryDisplayed()
    {
        SceneManager sceneManager = GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager;
        return sceneManager.IsInventoryDisplayed();
    }

    //----------------------------------------------------------------
    // Method : PlayVoiceOver
    // Params : string audioName    name in ressources
    //
    // precondition : the audio exists.
    //                if an audio is blocking, then the next one won't be played
    // postcondition : the audio "audioName" is playing.
    //----------------------------------------------------------------
    public static void PlayVoiceOver(string audioName, bool blocking)
    {
        // In blocking mode, input stays blocked for the clip length that SetVoiceOver returns.
        VoiceOver tmp = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(VoiceOver)) as VoiceOver;

        if (blocking)
        {
            BlockInputsForTimer(tmp.SetVoiceOver(audioName)); // block inputs and take the length of the clip.
        }
        else
        {
            tmp.SetVoiceOver(audioName);
        }

        tmp.Play();
    }

    //----------------------------------------------------------------
    // Method : PlayNextScene
    // Params : string sceneName       name of the video (with the extension)
    //          string destRoom        the next-scene destination room
    //          string destScene       the next-scene destination scene
    //          string flag            flag needed to check
    //          string skip            boolean, true if the video is skipable
    //          string autosave        boolean, true if we save at the end of the video
    //          string loop            boolean, true if it loops
    //
    // precondition : postcondition : it's playing.
    //----------------------------------------------------------------
    public static void AddFrontVideo(string roomName, string videoName, string destRoom, string destScene, string[] flags, string[] deactivate, bool autosave, int _displayHelp)
    {
        // create a new Scene
        FrontVideo tmp = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(FrontVideo)) as FrontVideo;

        //convert java/csharp string[]
        flags = FlagList.ConvertFlags(flags);
        
        // getting the texture name, Change the texture of it.
        tmp.ChangeTexture(videoName);

        //setting the value corresponding to roomName
        tmp.SetRoomName(roomName);
        tmp.SetFlags(flags);
        // The deactivate list is stored unconverted, unlike flags above, so it must use the stored
        // flag strings.
        tmp.SetFlagsToDeactivate(deactivate);
        tmp.ChangeDestScene(destScene);
        tmp.ChangeDestRoom(destRoom);
        tmp.SetAutoSave(autosave);
        tmp.DisplayHelp(_displayHelp);
    }

    //----------------------------------------------------------------
    // Method : AddHiddenObjectRoom
    // Params : string name     the hidden object's name
    //          int minToWin    self-explanatory
    //          int objInScene  self-explanatory
    //          string nextRoom the name of the next room need for the map
    //          string nextScene self-explanatory
    //          
    //
    // precondition : needs object when played
    // postcondition : the object are displayed and you can interact with.
    //                 give the map the current room name
    //**NEED R.I.P.!!! NO MORE USED WILL BE DELETED
    //----------------------------------------------------------------
    public static void AddHiddenObjectRoom(string name, int minToWin, int objInScene, string nextRoom, string nextScene, bool autosave)
    {
        HiddenObjectRoom tmp = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(HiddenObjectRoom)) as HiddenObjectRoom;

        tmp.SetTexture(name);
        tmp.SetRoomName(name);
        tmp.SetAutoSave(autosave);
    }

    //----------------------------------------------------------------
    // Method : DisplaySubtitle
    // Params : string subtitlesPath    the path in ressources of the subtitles
    //          
    //
    // precondition : needs object when played
    // postcondition : displayed subtitles through GUI
    //----------------------------------------------------------------
    public static void DisplaySubtitle()
    {
    }
    
    //----------------------------------------------------------------
    // Method : PlayBackgroundMusic
    // Params : string musicname    the source file
    //          
    //
    // precondition : needs object when played
    // postcondition : start a background music
    //----------------------------------------------------------------
	public static void PlayBackgroundMusic(string[] musicName)
	{
		// Adds one BackgroundMusic component per name. An empty array adds none.
		for(int i = 0; i < musicName.Length;i++){
			BackgroundMusic tmp =  GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(BackgroundMusic)) as BackgroundMusic;
			tmp.ChangeMusic(musicName[i]);
		}
	}

    public static void DisplayOptions()
    {

    }

    public static void DisplayInventory() { }
    public static void DisplayNotebookOption() { }
    public static void DisplayNotebookFullScreen() { }

    /// <summary>
    /// When one array is null the other is returned itself, not a copy, and two nulls give null.
    /// Otherwise the result is a new array with array1 first and duplicates kept: [a, b] + [b]
    /// gives [a, b, b].
    /// </summary>
    public static String[] MergeStringArrays(string[] array1, string[] array2)
    { // fusion and add doublons if exists
      // O(a.length + b.length) -> O(a.length + b.length + a.length * b.length)
        int i = 0;
        // null management

        if (array1 == null)
        {
            if (array2 == null)
            {
                return null;
            }
            else 
            {
                return array2;
            }
        }
        else if (array2 == null)
        {
            return array1; 
        }
        

        int sizeNeeded = array1.Length + array2.Length; 
        String[] mergedTable = new String[sizeNeeded];

        // copy first table
        for(i = 0; i < array1.Length; i++ ){
            mergedTable[i] = array1[i];
        } 

        // copy second table
        for(i = 0; i < array2.Length; i++ ){
            mergedTable[i + array1.Length] = array2[i];
        }

        return mergedTable;

    }

    //----------------------------------------------------------------
    // Method AddItemToInventory
    // Params : 
    //              string  item :  name of the category
    //
    // precondition : the item must be in the object list
    // postcondition : it will take the position give instead of his image position
    // NOT APPLICABLE ANYMORE
    //----------------------------------------------------------------
    public static void AddItemToInventory(string item)
    {
        // Adds the string unconverted, as given.
        FlagList.AddFlag(item);
    }


    //----------------------------------------------------------------
    // Method UseItemFromInventory
    // Params : 
    //              string  item :  name of the category
    //
    // precondition : the item must be added to the inventory
    // postcondition : display the result
    //----------------------------------------------------------------
    public static void UseItemFromInventory(string item)
    {
        // Every ExpectedItem that accepts the item runs its action. If none does, a blocking
        // voice-over plays instead.
        bool playerPlayWithItems = false;
        ExpectedItem[] comps = GameObject.Find(SCENEMANAGER_NAME).GetComponents<ExpectedItem>();

        if (comps != null)
        {
            foreach(ExpectedItem tmp in comps)
            {
                if(tmp.Activated(item))
                {
                    tmp.Action();
                    playerPlayWithItems = true;
                }
            }

            if (!playerPlayWithItems)
                Util.PlayVoiceOver("mex_5_v2c", true);
        }
        else
        {
            Util.PlayVoiceOver("mex_5_v2c", true);
        }
        
    } 

    //----------------------------------------------------------------
    // AddGeneralButton
    // this function is universal. It means that you can pass all of your parameters and that it will create a button that contains them all.
    // please see Button.cs to understand how it works.
    //----------------------------------------------------------------
    public static void AddGeneralButton(string roomname, int x, int y, int width, int height, int cursorWhenHover, string newRoom, string newScene, string[] prereq, string[] forbids, string audio, string video, string texture, string hoveringText, string startscene, bool exitButton, string[] flagsToAct, string[] flagsToDeact, string[] items, string[] missing, string[] atLeastOne)
    {
        // The button is built from design units, registered with the SceneManager, and every flag
        // list passes through ConvertFlags first.
        OmniButton tmp = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(OmniButton)) as OmniButton;

        tmp.SetRoomName(roomname);

        // setting all the properties
        tmp.Settings(x, y, width, height);
        tmp.ChangeCursorType(cursorWhenHover);
        tmp.SetNewRoom(newRoom);
        tmp.SetNewScene(newScene);
        tmp.SetPrerequisites(FlagList.ConvertFlags(prereq));
        tmp.SetForbiddens(FlagList.ConvertFlags(forbids));
        tmp.SetAudio(audio);
        tmp.SetVideo(video);
        tmp.SetTexture(texture);
        tmp.SetHoveringTexture(hoveringText);
        tmp.SetFlags(FlagList.ConvertFlags(flagsToAct));
        tmp.SetFlagsToDeactivate(FlagList.ConvertFlags(flagsToDeact));
        // SetItems merges into the flags and forbiddens set just above, so it has to come after
        // them.
        tmp.SetItems(FlagList.ConvertFlags(items));
        tmp.SetMissingFlags(FlagList.ConvertFlags(missing));
        tmp.SetAtLeastOneFlag(FlagList.ConvertFlags(atLeastOne));
        tmp.SetPlayButtonStartScene(startscene);
        tmp.SetExitButton(exitButton);
        
        (GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager).AddButtonToScene(tmp);
    }



    //----------------------------------------------------------------
    // Method : BlockInputsForTimer()
    // Method blocks inputs for "timer" seconds
    //
    // precondition : nothing
    // postcondition : inputs are blocked
    //----------------------------------------------------------------
    public static void BlockInputsForTimer(float timer)
    {
        // Hands the duration in seconds to the SceneManager.
        SceneManager sceneManager = GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager;
        sceneManager.BlockInput(timer);

    }

    //----------------------------------------------------------------
    // Method : ChangeScene()
    // Method Changes the scene to "sceneName".
    //
    // precondition : "sceneName" scene needs to have been created before (can make world crash if called before creation)
    // postcondition : Scene changed
    //----------------------------------------------------------------
    public static void ChangeScene(string sceneName)
    {
        // The SceneManager performs the actual switch.
        SceneManager comp = GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager;
        comp.NewScene(sceneName);
    }

    //----------------------------------------------------------------
    // Method : SaveProgression()
    //
    // precondition : the flags need to be set.
    //----------------------------------------------------------------
    public static void SaveProgression()
    {
    }


    //----------------------------------------------------------------
    // Method : AddTimedEvent()
    // Method add a TimedEvent
    // 
    //
    // precondition : needs to have a camera.
    // postcondition : launch the timed event instantiated
    //----------------------------------------------------------------
    public static void AddTimedEvent(string roomName, float time, string newRoomName, string newSceneName, string[] prereq, string[] forbids, string audio, string video, string[] flagsToAct, string[] flagsToDeact, string[] missing, string[] atLeastOne)
    {
        TimedEvent tmp = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(TimedEvent)) as TimedEvent;
        tmp.SetRoomName(roomName);
        tmp.SetTime(time);
        tmp.SetNewRoom(newRoomName);
        tmp.SetNewScene(newSceneName);
        // Flags are stored unconverted here, so short names like "keys" will not match.
        tmp.SetPrerequisites(prereq);
        tmp.SetForbiddens(forbids);
        tmp.SetMissingFlags(missing);
        tmp.SetAtLeastOneFlag(atLeastOne);
        tmp.SetAudio(audio);
        tmp.SetVideo(video);
        tmp.SetFlagsToActivate(flagsToAct);
        tmp.SetFlagsToDeactivate(flagsToDeact);
    }

    public static String InputText()
    {
        return "hello world";
    }
    public static bool CheckText()
    {
        return true;
    }


    //----------------------------------------------------------------
    // Method : HideInventoryForTime()
    //
    // precondition : inventory must be displayed
    // postcondition : hide it "time" seconds
    //----------------------------------------------------------------
    public static void HideInventoryForTime(float time)
    {
        (GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager).HideInventory(time);
    }

    /// <summary>
    /// Only stores the name. Elements compare it against their own room name.
    /// </summary>
    public static void SetCurrentRoom(string current)
    {
        _currentRoom = current;
    }

    public static String GetCurrentRoom() 
    {
        return _currentRoom;
    }

    //----------------------------------------------------------------
    // Method : AddItemInteraction
    // Params : string roomName         self-explanatory
    //          string expected         the item expected
    //          string audio            played if the item is not expected, or if the interaction is finished
    //          string video            played during the interaction
    //          string flag             the flag received at the end of the interaction
    //          string nextRoom         self-explanatory regarding next scene and room
    //          string startScene
    //
    // precondition : The scene where an item will be added must have this function declared
    //                Works with rooms as well as playVideo
    //----------------------------------------------------------------
    public static void AddItemInteraction(string roomName, string expected, string audio, string video, string[] flags, string[] deactivates, string nextRoom, string nextScene, string[] prereq, string[] forbids, string[] missing, string[] atLeastOne)
    {
        ExpectedItem tmp = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(ExpectedItem)) as ExpectedItem;
        tmp.SetRoomName(roomName);
        tmp.SetVideo(video);
        tmp.SetNextRoom(nextRoom);
        tmp.SetNextScene(nextScene);
        tmp.SetFlags(FlagList.ConvertFlags(flags));
        tmp.SetFlagsToDeactivate(FlagList.ConvertFlags(deactivates));
        // Converted so that a short name such as "keys" matches the inventory flag string.
        tmp.setExpected(FlagList.ConvertFlag(expected));
        tmp.SetAudio(audio);
        tmp.SetPrerequisites(FlagList.ConvertFlags(prereq));
        tmp.SetForbiddens(FlagList.ConvertFlags(forbids));
        tmp.SetMissingFlags(FlagList.ConvertFlags(missing));
        tmp.SetAtLeastOneFlag(FlagList.ConvertFlags(atLeastOne));
    }

    public static void AddHubOption(string roomName, string nextRoom, string[] prereq, string[] forbids, string[] missing, string[] atLeastOne)
    {
        // The room name is set last, after the flag conditions.
        HubOption tmp = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(HubOption)) as HubOption;
        tmp.SetNextRoom(nextRoom);
        tmp.SetPrerequisites(FlagList.ConvertFlags(prereq));
        tmp.SetForbiddens(FlagList.ConvertFlags(forbids));
        tmp.SetMissingFlags(FlagList.ConvertFlags(missing));
        tmp.SetAtLeastOneFlag(FlagList.ConvertFlags(atLeastOne));
        tmp.SetRoomName(roomName);
    }

    public static void AddObjective(string text, string[] prereq, string[] forbids, string[] missing, string[] atLeastOne)
    {
        Objectives tmp = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(Objectives)) as Objectives;
        tmp.SetPrerequisites(FlagList.ConvertFlags(prereq));
        tmp.SetForbiddens(FlagList.ConvertFlags(forbids));
        tmp.SetMissingFlags(FlagList.ConvertFlags(missing));
        tmp.SetAtLeastOneFlag(FlagList.ConvertFlags(atLeastOne));
        tmp.SetObjective(text);

        // Kept in objectives so that DisplayObjectives and HideObjectives can switch all of them
        // together.
        objectives.Add(tmp);
    }

    /// <summary>
    /// Gives every objective its special authorisation. HideObjectives withdraws it.
    /// </summary>
    public static void DisplayObjectives()
    {
        for (int i = 0; i < objectives.Count; i++ )
        {
            (objectives[i] as Objectives).SetSpecialAuthorization(true);
        }
    }

    public static void HideObjectives()
    {
        for (int i = 0; i < objectives.Count; i++)
        {
            (objectives[i] as Objectives).SetSpecialAuthorization(false);
        }
    }

    //----------------------------------------------------------------
    // Method : AddExchangePuzzleRoom
    // Params :     string name     self-explanatory regarding room and scene names
    //              string puzzleName              = the texture that will split 
    //              int posX        coordinates for the puzzle TopLeft
    //              int posY            "               "
    //              int numberWidth                 = the number of square horizontally
    //              int numberHeight                = the number of square vertically
    //              string videoName                = the video played after win
    //              string nextRoom                 in the case when there's a next room/scene not played
    //              string nextScene
    //              string flags    the flags that will be set to true after win (when video played) - Should be multiple flags
    //
    // precondition : the texture needs to be named properly
    //                the size is fixed by the numberWidth and numberHeight. The gameArea is given by the user - careful with rectangles/squares
    // postcondition : the puzzle is playable through the scene
    //----------------------------------------------------------------
    public static void AddExchangePuzzleRoom(string name, string puzzleName, int posX, int posY, int numberWidth, int numberHeight, string videoname, string nextRoom, string nextScene, string[] flags, string[] flagstodeact, bool autosave, int displayHelp)
    {
        // The room name doubles as the background texture name. posX and posY are stored as given.
        ExchangePuzzleRoom tmp = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(ExchangePuzzleRoom)) as ExchangePuzzleRoom;
        tmp.SetRoomName(name);
        tmp.SetTexture(name);
        tmp.SetPicToSplit(puzzleName);
        tmp.setWidth(numberWidth);
        tmp.SetHeight(numberHeight);
        tmp.SetFlags(FlagList.ConvertFlags(flags));
        tmp.SetFlagsToDeactivate(FlagList.ConvertFlags(flagstodeact));
        tmp.SetNextRoom(nextRoom);
        tmp.SetNextScene(nextScene);
        tmp.SetPuzzlePosX(posX);
        tmp.SetPuzzlePosY(posY);
        tmp.SetVideoName(videoname);
        tmp.SetAutoSave(autosave);
        tmp.DisplayHelp(displayHelp);
    }
    //----------------------------------------------------------------
    // Method : AddTaquetPuzzleRoom
    // Params : string name     self-explanatory regarding room and scene names
    //              string puzzleName              = the texture that will split 
    //              int posX        coordinates for the puzzle TopLeft
    //              int posY            "               "
    //              int numberWidth                 = the number of square horizontally
    //              int numberHeight                = the number of square vertically
    //              string nextRoom                 in the case when there's a next room/scene not played
    //              string nextScene
    //              string flags
    // precondition : the texture needs to be named properly
    //                the size is fixed by the numberWidth and numberHeight. The gameArea is given by the user - careful with rectangles/squares
    // postcondition : the puzzle is playable through the scene
    //----------------------------------------------------------------
    public static void AddTaquetPuzzleRoom(string name, string puzzleName, int posX, int posY, int numberWidth, int numberHeight, string nextRoom, string nextScene, string[] flags, string[] flagstodeact)
    {
        // Same setup as the exchange puzzle, but without a video, autosave or help.
        TaquetPuzzleRoom tmp = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(TaquetPuzzleRoom)) as TaquetPuzzleRoom;
        tmp.SetRoomName(name);
        tmp.SetTexture(name);
        tmp.SetPicToSplit(puzzleName);
        tmp.setWidth(numberWidth);
        tmp.SetHeight(numberHeight);
        tmp.SetFlags(FlagList.ConvertFlags(flags));
        tmp.SetFlagsToDeactivate(FlagList.ConvertFlags(flagstodeact));
        tmp.SetNextRoom(nextRoom);
        tmp.SetNextScene(nextScene);
        tmp.SetPuzzlePosX(posX);
        tmp.SetPuzzlePosY(posY);
    }

    /// <summary>
    /// Exact, case-sensitive match. Any other string, including null or "Blocked", gives
    /// HOVERICON_CURSOR_NONE.
    /// </summary>
    public static int GetCursorType(string str)
    {
        if (str == "Hand")
            return Util.HOVERICON_CURSOR_HAND;
        else if (str == "Zoom")
            return Util.HOVERICON_CURSOR_ZOOM;
        else if (str == "Up")
            return Util.HOVERICON_CURSOR_UP;
        else if (str == "Down")
            return Util.HOVERICON_CURSOR_DOWN;
        else if (str == "Left")
            return Util.HOVERICON_CURSOR_LEFT;
        else if (str == "Right")
            return Util.HOVERICON_CURSOR_RIGHT;
        else
            return Util.HOVERICON_CURSOR_NONE;
    }

    //----------------------------------------------------------------
    // Method : AddPairPuzzleRoom
    // Params :     
    //              string name     self-explanatory regarding room and scene names
    //              int posX            = top left coordinates of the area of the puzzle
    //              int posY            = top left coordinates of the area of the puzzle
    //              int  width          = the total number of pair
    //              int  height         = the height of the gameArea
    //              int maxPairs        = the total number of pair
    //              string cardlist     = all the textures from where the cards are extracted
    //              string back         = the path to the texture on back of cards in the game object section
    //              string mandatory    = the path to the mandatory card in the game object section
    //              string flags        name of the flag instantiated in the constructor's room
    // precondition : the texture needs to be named properly
    //                the size is fixed by the numberWidth and numberHeight. The gameArea is given by the user - careful with rectangles/squares
    //                the maxPair must be dividable by 2
    //                user must have created all the cards before!
    // postcondition : the puzzle is playable through the scene
    //----------------------------------------------------------------
    public static void AddPairPuzzleRoom(string name, int nbrePair, int posX, int posY, int width, int height, string[] cardlist, 
                                          string back, string mandatory, string[] flagsToAct, string[] flagsToDeact, string videoname = "", string audioname = "", string newRoom = "", string newScene = "",
                                          bool autosave = false, int displayHelp = -1)
    {
        int count = 0;

        PairPuzzleRoom tmp = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(PairPuzzleRoom)) as PairPuzzleRoom;
        tmp.SetRoomName(name);
        tmp.SetTexture(name);
        tmp.SetNumberOfPairs(nbrePair);
        tmp.SetBackPath(back);
        tmp.SetFlags(FlagList.ConvertFlags(flagsToAct));
        tmp.SetFlagsToDeactivate(FlagList.ConvertFlags(flagsToDeact));
		
		// Verifying if there's a mandatory card
        if(mandatory != string.Empty)
        {
            // Runs for any value other than the empty string, including null.
            tmp.SetPath(mandatory);
			count++; // We add by one because of the mandatory card
        }
		
		// Setting the GameArea...can't go through the method because of 2 params
        tmp.SetGameArea(posX, posY, width, height);
        // The possible card textures; the cards themselves have to be created beforehand with
        // AddPairCard.
        tmp.SetAllPotentialCardPath(cardlist);

        tmp.SetNextRoom(newRoom);
        tmp.SetNextScene(newScene);
        tmp.SetVideoName(videoname);
        tmp.SetAutoSave(autosave);
        tmp.DisplayHelp(displayHelp);


    }

    //----------------------------------------------------------------
    // Method : AddPairCard
    // Params : 
    //          int posX
    //          int posY
    //          int width
    //          int Height
    //          int index
    //          string backPath
    //          string frontPath
    //
    // precondition : these cards needs to be created before the PairPuzzleRoom it will be used
    // postcondition : they'll be in a random order in the game area.
    //----------------------------------------------------------------
    public static PairCard AddPairCard(string name, int posX, int posY, int w, int h, 
                    int val, string backPath, string frontPath)
    {
        // Returned so the caller can hand the card on. Position and size go through Settings in
        // design units.
        PairCard card = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(PairCard)) as PairCard;

        card.SetRoomName(name);
        card.Settings(posX, posY, w, h);
        card.SetValue(val);
        card.SetBackTexture(backPath);                   
        card.SetFrontTexture(frontPath);

        return card;
    }




    //----------------------------------------------------------------
    // Method : SaveGame
    // Params : 
    //          
    //
    // precondition : all the flags must be active before.
    // postcondition : the game is saved.
    //----------------------------------------------------------------
    public static void SaveGame()
    {
        // Overwrites the whole file at SavePath. It writes the score, every flag in list order,
        // then the scene most recently passed to SetCurrentScene.
        using (StreamWriter sw = new StreamWriter(Config.SavePath))
        {
            sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            sw.WriteLine("<Save>");

            sw.WriteLine("<Score score='" + Util._globalScore + "' />");

            for (int i = 0; i < FlagList.GetFlagsListLength(); i++)
            {

                sw.WriteLine("<Flag name='" + FlagList.GetFlagAt(i) + "' />");
            }

            sw.WriteLine("<Position current='" + Util._currentScene + "' />");

            sw.WriteLine("</Save>");

            sw.Close();
        }
    }

    //----------------------------------------------------------------
    // Method : StartPlaying
    // Params : 
    //          
    //
    // precondition : the page needs to be loaded.
    // postcondition : the game is loaded or created if it's the first time we play the game.
    //----------------------------------------------------------------
    public static void StartPlaying(string defaultscene)
    {
        // Only whether the save file exists decides between loading it and starting the default
        // scene.
        string path = Config.SavePath;

        if (File.Exists(path))
        {
            Load();
        }
        else
        {
            ChangeScene(defaultscene);
        }
    }

    //----------------------------------------------------------------
    // Method : Load
    // Params : 
    //          
    //
    // precondition : 
    // postcondition : the game is loaded.
    //----------------------------------------------------------------
    private static void Load()
    {
        // Elements are applied in file order. Saved flags are added to those already set, without
        // clearing. The scene change comes last, because SaveGame writes Position last. A missing
        // score attribute makes Int32.Parse throw.
        XmlReader reader = XmlReader.Create(Config.SavePath);

        while (reader.Read())
        {
            if (reader.IsStartElement("Score"))
            {
                SetGlobalScore(Int32.Parse(reader.GetAttribute("score")));
            }
            if (reader.IsStartElement("Flag"))
            {
                AddFlag(reader.GetAttribute("name"));
            }
            if (reader.IsStartElement("Position"))
            {
                ChangeScene(reader.GetAttribute("current"));
            }
        }
        reader.Close();        
    }


    /// <summary>
    /// Each call flips the help display and plays the page sound.
    /// </summary>
    public static void DisplayHelp()
    {
         // pausing when the help is playing.
         (GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager).SetHelpDisplayed(!(GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))
            as SceneManager).BlockButtonForHelp());

         (GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager).PlayPageSound();
    }

    /// <summary>
    /// Only records the choice.
    /// </summary>
    public static void DisplayOptionInScene(bool disp)
    {
        _displayOptionInScene = disp;
    }

    public static bool IsOptionDisplayedInScene()
    {
        return _displayOptionInScene;
    }

    public static void DisplayItems(bool bo)
    {
        (GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager).DisplayItems(bo);
    }

    public static void AddVolumeButton(int x, int y, int w, int h, bool upVolume, string texture)
    {
        // Unlike buttons from AddGeneralButton, this one is not registered with the SceneManager
        // and has no room set here.
        VolumeButton button = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(VolumeButton)) as VolumeButton;

        button.Settings(x, y, w, h);
        button.SetVolumeUp(upVolume);
        button.SetTexture(texture);
    }

    public static void AddVolumeFeedback(int x, int y, int w, int h, int lowerLimit, int upperLimit, string texture)
    {
        // The lower and upper limits are stored after the texture.
        VolumeFeedback feedback = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(VolumeFeedback)) as VolumeFeedback;
        feedback.Settings(x, y, w, h);
        feedback.SetTexture(texture);
        feedback.SetUpperLimit(upperLimit);
        feedback.SetLowerLimit(lowerLimit);

    }

    public static void AddToggleFullScreenButton(int x, int y, int w, int h, string texture)
    {
        // Toggling mode: each click flips full screen.
        FullScreenButton button = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(FullScreenButton)) as FullScreenButton;
        button.Settings(x, y, w, h);
        button.SetToggleFullScreen(true);
        button.SetTexture(texture);
    }

    public static void AddFullScreenButton(int x, int y, int w, int h, string texture, bool valueToSet)
    {
        // Set mode: a click applies valueToSet instead of toggling.
        FullScreenButton button = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(FullScreenButton)) as FullScreenButton;

        button.Settings(x, y, w, h);
        button.SetToggleFullScreen(false);
        button.SetValueToSet(valueToSet);
        button.SetTexture(texture);
    }

    public static void AddFullscreenFeedback(int x, int y, int w, int h, string texture, bool valueToDisplay)
    {
        FullscreenFeedback feedback = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(FullscreenFeedback)) as FullscreenFeedback;

        feedback.Settings(x, y, w, h);
        feedback.SetTexture(texture);
        feedback.SetCheck(valueToDisplay); 
    }

    public static QuitButton AddQuitButton(int x, int y, int w, int h, string texture)
    {
        // Returned so the caller can configure it further.
        QuitButton quit = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(QuitButton)) as QuitButton;
        quit.Settings(x, y, w, h);
        quit.SetTexture(texture);

        return quit;
    }

    public static OptionButtonInScene AddOptionButton(string roomName, int x, int y, int w, int h, string texture, string hover, int cursor)
    {
        // Registered with the SceneManager, as buttons from AddGeneralButton are.
        OptionButtonInScene option = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(OptionButtonInScene)) as OptionButtonInScene;
        option.SetRoomName(roomName);

        option.Settings(x, y, w, h);
        option.SetTexture(texture);
        option.SetHoveringTexture(hover);
        option.ChangeCursorType(cursor);
        (GameObject.Find(SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager).AddButtonToScene(option);

        return option;
    }

    public static DeleteSaveButton  AddDeleteSaveButton(string roomName, int x, int y, int w, int h, string text, string hover, int cursor, 
                                                        int popx, int popy, int popw, int poph, string popText, 
                                                        int confirmx, int confirmy, int confirmw, int confirmh, 
                                                        int cancelx, int cancely, int cancelw, int cancelh)
    {
        DeleteSaveButton option = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(DeleteSaveButton)) as DeleteSaveButton;
        option.SetRoomName(roomName);

        option.Settings(x, y, w, h);
        option.SetTexture(text);
        option.SetHoveringTexture(hover);
        option.ChangeCursorType(cursor);

        // The pop-up, confirm and cancel rects stay in design units and are scaled at draw time.
        option.SetPopUpRect(popx, popy, popw, poph);
        option.SetPopUpText(popText);
        option.SetConfirmRect(confirmx, confirmy, confirmw, confirmh);
        option.SetCancelRect(cancelx, cancely, cancelw, cancelh);


        return option;
    }

    public static VariableSplashScreen  AddVariableSplashScreen(string roomname, string text, float duration, string destRoom, string destScene)
    {
        // Shows the splash for duration seconds, then goes to the destination room or scene.
        VariableSplashScreen sc = GameObject.Find(SCENEMANAGER_NAME).AddComponent(typeof(VariableSplashScreen)) as VariableSplashScreen;

        sc.SetRoomName(roomname);
        sc.SetSplash(text);
        sc.SetMaxTime(duration);
        sc.ChangeDestRoom(destRoom);
        sc.ChangeDestScene(destScene);

        return sc;
    }
    
}
