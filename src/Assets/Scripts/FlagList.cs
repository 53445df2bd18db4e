/*
 * Keeps one static list of string flags recording collected items and story progress, shared by
 * every caller rather than held per instance. Incoming short names are mapped by ConvertFlag to
 * the stored flag strings, which are then added, removed or tested through ActiveFlag and
 * CheckFlag. GetFlagsListLength and GetFlagAt let callers walk the list by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FlagList : MonoBehaviour {
    //Items liste
    public static string FLAG_ITEM_CELLPHONE = "inv_cellphone-50x50";
    public static string FLAG_ITEM_MAP = "inv_citymap-50x50";
    public static string FLAG_ITEM_FLASHLIGHT = "inv_flashlight-50x50";
    public static string FLAG_ITEM_GUN = "inv_gun-50x50";
    public static string FLAG_ITEM_HAMMER = "inv_hammer-50x50";
    public static string FLAG_ITEM_KEYS = "inv_keys-50x50";
    public static string FLAG_ITEM_PAPERCLIPA = "inv_paperclipA-50x50";
    public static string FLAG_ITEM_PAPERCLIPB = "inv_paperclipB-50x50";
    public static string FLAG_ITEM_USBKEY = "inv_usbkey-50x50";
    public static string FLAG_ITEM_WALLET = "inv_wallet-50x50";
    public static string FLAG_ITEM_ALPHABET = "inv_alphabet-50x50";
    public static string FLAG_ITEM_CODE = "inv_code-50x50";
    public static string FLAG_ITEM_TOOTHBRUSH = "toothbrush";
    public static string FLAG_ITEM_SHOEPRINT = "chaussure";
    public static string FLAG_ITEM_CIGARET = "cigarette";
    public static string FLAG_ITEM_BOTTLE = "bouteille";
    public static string FLAG_ITEM_MUG = "tasse";
    public static string FLAG_ITEM_VEST = "veste";

    //Scene liste
    public static string FLAG_SCENE_MRX_AVAILABLE = "MrX available";
    public static string FLAG_SCENE_HOUSE_AVAILABLE = "house available";
    public static string FLAG_SCENE_RAIL_AVAILABLE = "rail available";
    public static string FLAG_SCENE_ND_AVAILABLE = "Notre Dame available";
    public static string FLAG_SCENE_LACHAC_AVAILABLE = "Lachac available";
    public static string FLAG_FIRST_CHOICE_MADE = "first choice made";
    public static string FLAG_SCENE_WENT_TO_MRX = "went to mr X";

    //flags
    private static List<string> _flagsList = new List<string>();



    /// <summary>
    /// Exact, case-sensitive match on each known short name; unrecognised input, including strings
    /// that are already converted, comes back unchanged, so converting twice gives the same result.
    /// </summary>
    public static string ConvertFlag(string init) {
        if (init == "cellphone") {
            return FLAG_ITEM_CELLPHONE;
        } else if (init == "map") {
            return FLAG_ITEM_MAP;
        } else if (init == "flashlight") {
            return FLAG_ITEM_FLASHLIGHT;
        } else if (init == "gun") {
            return FLAG_ITEM_GUN;
        } else if (init == "hammer") {
            return FLAG_ITEM_HAMMER;
        } else if (init == "keys") {
            return FLAG_ITEM_KEYS;
        } else if (init == "paperclipa") {
            return FLAG_ITEM_PAPERCLIPA;
        } else if (init == "paperclipb") {
            return FLAG_ITEM_PAPERCLIPB;
        } else if (init == "usbkey") {
            return FLAG_ITEM_USBKEY;
        } else if (init == "wallet") {
            return FLAG_ITEM_WALLET;
        } else if (init == "code") {
            return FLAG_ITEM_CODE;
        } else if (init == "alphabet") {
            return FLAG_ITEM_ALPHABET;
        } else if (init == "parkingFinish") {
            return FLAG_SCENE_WENT_TO_MRX;
        } else if (init == "houseAvailable") {
            return FLAG_SCENE_HOUSE_AVAILABLE;
        } else if (init == "bottle") {
            return FLAG_ITEM_BOTTLE;
        } else if (init == "toothbrush") {
            return FLAG_ITEM_TOOTHBRUSH;
        } else if (init == "shoeprint") {
            return FLAG_ITEM_SHOEPRINT;
        } else if (init == "cigarette") {
            return FLAG_ITEM_CIGARET;
        } else if (init == "mug") {
            return FLAG_ITEM_MUG;
        } else if (init == "vest") {
            return FLAG_ITEM_VEST;
        }
        return init;
    }

    /// <summary>
    /// Rewrites the passed array in place and returns that same array, so the caller's array holds
    /// converted names afterwards.
    /// </summary>
    public static string[] ConvertFlags(string[] init) {
        for (int i = 0; i < init.Length; i++) {
            init[i] = ConvertFlag(init[i]);
        }
        return init;
    }

    public static void RemoveFlag(string flag) {
        ActiveFlag(flag, false);
    }


    public static void RemoveFlags(string[] flags) {
        ActiveFlags(flags, false);
    }

    /// <summary>
    /// Applies each entry in order through ActiveFlag; a null array throws before any flag changes.
    /// </summary>
    public static void ActiveFlags(string[] Flags, bool active) {
        for (int i = 0; i < Flags.Length; i++) {
            ActiveFlag(Flags[i], active);
        }
    }

    public static void AddFlags(string[] flags) {
        ActiveFlags(flags, true);
    }

    public static void AddFlag(string flag) {
        ActiveFlag(flag, true);
    }

    /// <summary>
    /// Adding skips a flag already present, so the list never holds duplicates and one removal
    /// clears it; removing an absent flag leaves the list unchanged.
    /// </summary>
    public static void ActiveFlag(string flag, bool active) {
        if (active) {
            if (!_flagsList.Contains(flag)) {
                _flagsList.Add(flag);
            }
        } else {
            _flagsList.Remove(flag);
        }
    }

    /// <summary>
    /// Linear search with exact string comparison, so callers must pass the converted name, not the
    /// short one.
    /// </summary>
    public static bool CheckFlag(string Flag) {
        if (_flagsList.Contains(Flag)) {
            return true;
        }
        return false;
    }

    public static int GetFlagsListLength() {
        return _flagsList.Count;
    }

    /// <summary>
    /// Valid indexes run from 0 to GetFlagsListLength() - 1, and the List indexer throws outside
    /// that range; order is insertion order, shifted down after removals.
    /// </summary>
    public static string GetFlagAt(int i) {
        return _flagsList[i];
    }

}
