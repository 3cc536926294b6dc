/*
 * Keeps the same level progress as the Android variant, with a live and a staged copy of each
 * shown set, but uses Dictionary throughout and writes every collection to PlayerPrefs as plain
 * text of key=value pairs joined by semicolons. Save writes the staged sets and then copies them
 * over the live ones, which the indexOf methods read.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using System.Linq;
using System;

public class scr_SaveLoadLevelsWindowsStore : scr_SaveLoadLevelsInterface
{
    public const int LOCKED = 0;
    public const int UNLOCKED = 1;
    public const int COMPLETED = 2;
    private const string COMPLETEDLEVELS = "completedLevels";
    private const string SHOWEDUNLOCKED = "showedUnlocked";
    private const string SHOWEDCOMPLETED = "showedCompleted";

    private Dictionary<string, int> completedLevels = new Dictionary<string, int>();
    private Dictionary<string, int> showedUnlocked = new Dictionary<string, int>();
    private Dictionary<string, int> showedUnlockedToSave;
    private Dictionary<string, int> showedCompleted = new Dictionary<string, int>();
    private Dictionary<string, int> showedCompletedToSave;

    public scr_SaveLoadLevelsWindowsStore()
    {
        completedLevels = loadDictionary(COMPLETEDLEVELS);
        showedUnlocked = loadDictionary(SHOWEDUNLOCKED);
        showedUnlockedToSave = new Dictionary<string, int>(showedUnlocked);
        showedCompleted = loadDictionary(SHOWEDCOMPLETED);
        showedCompletedToSave = new Dictionary<string, int>(showedCompleted);
    }

    private Dictionary<string, int> loadDictionary(string dictionaryName)
    {
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        string serializedDictionary = PlayerPrefs.GetString(dictionaryName);
        // An empty dictionary saves as an empty string, and this check turns it back into an empty
        // dictionary instead of parsing a blank entry.
        if (!string.IsNullOrEmpty(serializedDictionary))
        {
            // Keys must not contain ';' or '=' because the text is split on them with no escaping.
            // Example: "1-1=2;1-2=1" loads as 1-1 → 2 and 1-2 → 1. int.Parse throws on a
            // non-numeric value and Add throws on a repeated key.
            string[] dictionaryArray = serializedDictionary.Split(';');
            foreach (string levelAndState in dictionaryArray)
            {
                string[] keyValue = levelAndState.Split('=');
                dictionary.Add(keyValue[0], int.Parse(keyValue[1]));
            }
        }
        return dictionary;
    }

    /**
     * Save the levels status
     */
    public void Save()
    {
        saveDictionary(completedLevels, COMPLETEDLEVELS);
        saveDictionary(showedCompletedToSave, SHOWEDCOMPLETED);
        saveDictionary(showedUnlockedToSave, SHOWEDUNLOCKED);
        showedCompleted = new Dictionary<string, int>(showedCompletedToSave);
        showedUnlocked = new Dictionary<string, int>(showedUnlockedToSave);
    }

    private void saveDictionary(Dictionary<string, int> dictionary, string playerPrefsKey)
    {
        // Dictionary enumeration order is not defined, so the saved pairs may appear in any order;
        // loading does not depend on it.
        string serializedDictionary = string.Join(";", dictionary.Select(x => x.Key + "=" + x.Value).ToArray());

        PlayerPrefs.SetString(playerPrefsKey, serializedDictionary);
    }

    /**
     * Add new level to completed levels dictionary.
     */
    public void addNewState(string level, int state)
    {
        // Overwrites an existing state for the level.
        if (completedLevels.ContainsKey(level))
        {
            completedLevels[level] = state;
        }
        else
        {
            completedLevels.Add(level, state);
        }
    }

    public void addCompletedShowed(string level)
    {
        if (!showedCompletedToSave.ContainsKey(level))
        {
            // Only the key is used; the value is 0.
            showedCompletedToSave.Add(level, 0);
        }
    }

    public int indexOfCompletedShowed(string level)
    {
        // Sorting the keys with the default string comparer reproduces the index a SortedList
        // gives, so callers see the same positions as in the Android variant; -1 when absent.
        List<string> sortedList = showedCompleted.Keys.ToList();
        sortedList.Sort();
        return sortedList.IndexOf(level);
    }

    public void removeFromCompletedShowed(string level)
    {
        showedCompletedToSave.Remove(level);
    }

    public void addUnlockedShowed(string level)
    {
        if (!showedUnlockedToSave.ContainsKey(level))
        {
            showedUnlockedToSave.Add(level, 0);
        }
    }

    public int indexOfUnlockedShowed(string level)
    {
        List<string> sortedList = showedUnlocked.Keys.ToList();
        sortedList.Sort();
        return sortedList.IndexOf(level);
    }

    public void removeFromUnlockedShowed(string level)
    {
        showedUnlockedToSave.Remove(level);
    }

    /**
     * Returns level status
     */
    public int getState(string level)
    {
        if (!completedLevels.ContainsKey(level))
        {
            return LOCKED;
        }
        return completedLevels[level];
    }

    /**
     * Returns number of completed levels.
     */
    public int getNumberOfCompletedLevels()
    {
        int numberOfCompletedLevels = 0;
        foreach (KeyValuePair<string, int> kvp in completedLevels)
        {
            if (kvp.Value == COMPLETED)
            {
                numberOfCompletedLevels++;
            }
        }
        return numberOfCompletedLevels;
    }
}
