using System.Collections.Generic;
using UnityEngine;

namespace Crystal
{
    /// <summary>
    /// Rand class with weighted values
    /// </summary>
    /// <typeparam name="T">Weighted values class</typeparam>
    public class WRand<T>
    {
        /// <summary>
        /// Dictionary to hold the items and the weights
        /// </summary>
        Dictionary<T, float> Items = new Dictionary<T, float>();

        /// <summary>
        /// The total weight of every item
        /// </summary>
        float Max;

        /// <summary>
        /// Empty constructor
        /// </summary>
        public WRand(){}

        /// <summary>
        /// Adds a new item to the weighted rand
        /// </summary>
        /// <param name="item">The element that need to be randomly selected</param>
        /// <param name="weight">The weight of the element</param>
        public void Add(T item, float weight)
        {
            // Checking if the element already exists to avoid adding the same element twice
            if(!Items.ContainsKey(item))
            {
                // Max is a running total of all weights, so every add, remove and edit must adjust
                // it by the exact change; GetRand draws from 0 to Max and depends on it matching
                // the dictionary.
                Items.Add(item, weight);
                // Adding the weight to the max
                Max += weight;
            }
            else
            {
                // A duplicate key is logged and ignored; the existing weight stays and Max is
                // unchanged. Use Edit to change a weight.
                LogWrap.LogErrorFormat("Could not add KVP<{0},{1}> - key already exists", item, weight);
            }
        }

        /// <summary>
        /// Removes an element from the weighted rand
        /// </summary>
        /// <param name="item">The item that need to be removed</param>
        public void Remove(T item)
        {
            // Checking if the element exists
            if (Items.ContainsKey(item))
            {
                // Subtracting its value from the total weight
                Max -= Items[item];
                // Removing the element
                Items.Remove(item);
            }
            else
            {
                // A missing key only logs an error, so Max and the dictionary stay unchanged.
                LogWrap.LogErrorFormat("Could not remove key {0} - it does not exist", item);
            }
        }

        /// <summary>
        /// Edits a key weight
        /// </summary>
        /// <param name="item">The element that need to be edited</param>
        /// <param name="weight">The new weight</param>
        public void Edit(T item, float weight)
        {
            // Checking if the key exists
            if (Items.ContainsKey(item))
            {
                // Setting the new Max 
                Max += weight - Items[item];
                // Editing the key
                Items[item] = weight;
            }
            else
            {
                // Only the item is used by the format string; the weight argument is passed but
                // never printed.
                LogWrap.LogErrorFormat("Could not edit key {0} - it does not exist", item, weight);
            }
        }

        /// <summary>
        /// Edits all the keys and set all a certain weight weight
        /// </summary>
        /// <param name="weight">The weight to be set for all</param>
        public void EditAll(float weight)
        {
            // Saving all keys
            List<T> keys = new List<T>(Items.Keys);
            // Editing all the keys weight
            foreach(T key in keys)
            {
                // Setting the new weight
                Items[key] = weight;
            }

            // Setting the new weight Max - Brutal force approach, O(n)
            // We could do differently, if we would also save a weight previus value somewere, 
            // but we would be using more memory for less CPU usage
            Max = weight * Items.Count;
        }

        /// <summary>
        /// Clears the dictionary
        /// </summary>
        public void Clear()
        {
            // Clearing the dictionary
            Items.Clear();
            // Resetting back the max
            Max = 0;
        }

        /// <summary>
        /// Gets a random item from the weighted rand
        /// </summary>
        /// <returns>One of the elements</returns>
        public T GetRand()
        {
            // Getting a random number between 0 and Max(sum of all weights)
            float rnd = UnityEngine.Random.Range(0, Max);

            // Our weight counter
            float weight = 0;
            // Looping through all our elements
            foreach (KeyValuePair<T, float> elem in Items)
            {
                // Adding the current element weight to the previus one
                weight += elem.Value;
                // Checking if our random number is less than our weighted counter, if so, return the current item
                if (rnd <= weight)
                {
                    // A draw is bounded by a weight step, so with weights 2 and 3 (Max 5), a draw
                    // of 1.5 lands on the first item (1.5 <= 2) and a draw of 4 lands on the
                    // second (4 <= 5).
                    if (LogWrap.DbgCrystal) LogWrap.LogFormat(LogCat.Crystal, "Rand {0} selected {1} as <= counter {2}",
                        rnd, elem.Key, weight);
                    // The comparison is inclusive, so a draw equal to a running total picks the
                    // earlier item, and a zero-weight item can be picked only when the draw equals
                    // the total before it.
                    return elem.Key;
                }
            }
            // Reached when there are no items, because nothing is looped over; the caller then
            // gets default(T), for example null or 0.
            return default(T);
        }
    }
}
