/*
 * Stores per-level progress in PlayerPrefs as Base64 text of BinaryFormatter output.
 * completedLevels maps a level key to one of LOCKED, UNLOCKED or COMPLETED, and two further key
 * sets record which levels were marked as shown unlocked or shown completed. Each shown set has a
 * live copy read by the indexOf methods and a ToSave copy changed by the add and remove methods,
 * so edits stay invisible to lookups until Save writes the ToSave copies and copies them over the
 * live ones. The constructor loads everything once.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using System;

public class scr_SaveLoadLevelsAndroid : scr_SaveLoadLevelsInterface
{
    /// <summary>
    /// Level states are stored as these ints; a level missing from completedLevels counts as
    /// LOCKED.
    /// </summary>
    public const int LOCKED = 0;
    public const int UNLOCKED = 1;
    public const int COMPLETED = 2;
    private const string COMPLETEDLEVELS = "completedLevels";
    private const string SHOWEDUNLOCKED = "showedUnlocked";
    private const string SHOWEDCOMPLETED = "showedCompleted";

    private Dictionary<string, int> completedLevels = new Dictionary<string, int>();
    private SortedList<string, int> showedUnlocked = new SortedList<string, int>();
    private SortedList<string, int> showedUnlockedToSave;
    private SortedList<string, int> showedCompleted = new SortedList<string, int>();
    private SortedList<string, int> showedCompletedToSave;

    public scr_SaveLoadLevelsAndroid()
    {
        completedLevels = loadDictionary(COMPLETEDLEVELS);
        showedUnlocked = loadSortedList(SHOWEDUNLOCKED);
        // The ToSave lists start as separate copies, so later edits do not reach the lists read by
        // indexOf.
        showedUnlockedToSave = new SortedList<string, int>(showedUnlocked);
        showedCompleted = loadSortedList(SHOWEDCOMPLETED);
        showedCompletedToSave = new SortedList<string, int>(showedCompleted);
    }

    private SortedList<string, int> loadSortedList(string sortedListName)
    {
        return loadSortedListSerialized(sortedListName);
    }

    private SortedList<string, int> loadSortedListSerialized(string sortedListName)
    {
        // GetString returns an empty string when the key is absent, which yields an empty list on
        // first launch.
        string serializedSortedList = PlayerPrefs.GetString(sortedListName);
        if (!string.IsNullOrEmpty(serializedSortedList))
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream readStream = new MemoryStream(System.Convert.FromBase64String(serializedSortedList));
            // The cast expects the key to hold a serialized SortedList<string, int>; data of
            // another type makes it throw InvalidCastException.
            SortedList<string, int> sortedList = (SortedList<string, int>)bf.Deserialize(readStream);
            return sortedList;
        }
        else
        {
            return new SortedList<string, int>();
        }
    }

    private Dictionary<string, int> loadDictionary(string dictionaryName)
    {
        return loadDictionarySerialized(dictionaryName);
    }

    private Dictionary<string, int> loadDictionarySerialized(string dictionaryName)
    {
        string serializedDictionary = PlayerPrefs.GetString(dictionaryName);
        if (!string.IsNullOrEmpty(serializedDictionary))
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream readStream = new MemoryStream(System.Convert.FromBase64String(serializedDictionary));
            Dictionary<string, int> dictionary = (Dictionary<string, int>)bf.Deserialize(readStream);
            return dictionary;
        }
        else
        {
            return new Dictionary<string, int>();
        }
    }

    /**
     * Save the levels status
     */
    public void Save()
    {
        // completedLevels has no staged copy and is written as it is; the shown sets are written
        // from their ToSave copies.
        saveDictionary(completedLevels, COMPLETEDLEVELS);
        saveSortedList(showedCompletedToSave, SHOWEDCOMPLETED);
        saveSortedList(showedUnlockedToSave, SHOWEDUNLOCKED);
        // Fresh copies, not shared references, keep the live and staged lists independent after
        // saving.
        showedCompleted = new SortedList<string, int>(showedCompletedToSave);
        showedUnlocked = new SortedList<string, int>(showedUnlockedToSave);
    }

    private void saveDictionary(Dictionary<string, int> dictionary, string playerPrefsKey)
    {
        saveDictionarySerialized(dictionary, playerPrefsKey);
    }
    private void saveDictionarySerialized(Dictionary<string, int> dictionary, string playerPrefsKey)
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream writeStream = new MemoryStream();
        bf.Serialize(writeStream, dictionary);

        // The bytes are stored as Base64 because PlayerPrefs holds strings, not raw byte arrays.
        PlayerPrefs.SetString(playerPrefsKey, System.Convert.ToBase64String(writeStream.GetBuffer()));
    }

    private void saveSortedList(SortedList<string, int> sortedList, string playerPrefsKey)
    {
        saveSortedListSerialized(sortedList, playerPrefsKey);
    }
    private void saveSortedListSerialized(SortedList<string, int> sortedList, string playerPrefsKey)
    {
        BinaryFormatter bf = new BinaryFormatter();
        MemoryStream writeStream = new MemoryStream();
        bf.Serialize(writeStream, sortedList);

        PlayerPrefs.SetString(playerPrefsKey, System.Convert.ToBase64String(writeStream.GetBuffer()));
    }

    /**
     * Add new level to completed levels dictionary.
     */
    public void addNewState(string level, int state)
    {
        // Overwrites any earlier state, so a level can move back from COMPLETED to UNLOCKED if
        // asked.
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
            // Only the key matters; the stored value is always 0.
            showedCompletedToSave.Add(level, 0);
        }
    }

    public int indexOfCompletedShowed(string level)
    {
        // Returns the key's position in sorted order, or -1 when the level is absent; additions
        // since the last Save are not seen here.
        return showedCompleted.IndexOfKey(level);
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
        return showedUnlocked.IndexOfKey(level);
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
            // Only COMPLETED entries count; UNLOCKED ones are skipped.
            if (kvp.Value == COMPLETED)
            {
                numberOfCompletedLevels++;
            }
        }
        return numberOfCompletedLevels;
    }
}
