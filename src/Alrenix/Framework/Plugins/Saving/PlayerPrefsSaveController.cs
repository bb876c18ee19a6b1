/*
 * Implements ISaveController over Unity's PlayerPrefs, which stores only int, float and string
 * values. Save and Load pick the matching PlayerPrefs setter or getter by testing typeof(T). Any
 * other T logs an error, and for Load it also returns default(T). Every array save and load method
 * throws NotSupportedException, so this controller only works for callers that store scalar
 * values.
 */
using UnityEngine;

namespace Alrenix.Framework.Saving 
{
    public class PlayerPrefsSaveController : ISaveController
    {
        public void Save<T>(T param, string identifier)
        {
            if(typeof(T) == typeof(int))
            {
                // The cast goes through object to box the value and unbox it as int, which can
                // only succeed because this branch has already matched T to int.
                PlayerPrefs.SetInt(identifier, (int)(object)param);
            }
            else if (typeof(T) == typeof(float))
            {
                PlayerPrefs.SetFloat(identifier, (float)(object)param);
            }
            else if (typeof(T) == typeof(string))
            {
                PlayerPrefs.SetString(identifier, (string)(object)param);
            }
            else
            {
                Debug.LogError("Param type " + typeof(T) + " not supported by PlayerPrefs!");
            }
        }

        public void SaveArray<T>(T[] param, string identifier)
        {
            throw new System.NotSupportedException();
        }

        public void Save2DArray<T>(T[,] param, string identifier)
        {
            throw new System.NotSupportedException();
        }

        public void Save3DArray<T>(T[,,] param, string identifier)
        {
            throw new System.NotSupportedException();
        }

        public T Load<T>(string identifier)
        {
            // PlayerPrefs getters return 0, 0f or an empty string for a missing key, so Load never
            // signals that a value is absent; check Exists first.
            if(typeof(T) == typeof(int))
            {
                return (T)(object)PlayerPrefs.GetInt(identifier);
            }
            else if (typeof(T) == typeof(float))
            {
                return (T)(object)PlayerPrefs.GetFloat(identifier);
            }
            else if (typeof(T) == typeof(string))
            {
                return (T)(object)PlayerPrefs.GetString(identifier);
            }
            else
            {
                Debug.LogError("Param type " + typeof(T) + " not supported by PlayerPrefs!");
                return default(T);
            }
        }

        public T[] LoadArray<T>(string identifier)
        {
            throw new System.NotSupportedException();
        }

        public T[,] Load2DArray<T>(string identifier)
        {
            throw new System.NotSupportedException();
        }

        public T[,,] Load3DArray<T>(string identifier)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Guesses the stored type by probing int, then string, then float, and returns the first
        /// result that is not the default. A stored 0, 0f or empty string looks the same as a
        /// missing key and gives null. Example: a key set with SetInt(key, 3) returns a boxed int 3
        /// from the first probe.
        /// </summary>
        public object LoadObject(string identifier)
        {
            if(PlayerPrefs.GetInt(identifier) != 0)
            {
                return PlayerPrefs.GetInt(identifier);
            }
            if(!string.IsNullOrEmpty(PlayerPrefs.GetString(identifier)))
            {
                return PlayerPrefs.GetString(identifier);
            }
            if(PlayerPrefs.GetFloat(identifier) != 0)
            {
                return PlayerPrefs.GetFloat(identifier);
            }

            return null;
        }

        public void DeleteAll()
        {
            // Clears every PlayerPrefs key, not only the keys written through this controller.
            PlayerPrefs.DeleteAll();
        }

        public void Delete(string identifier)
        {
            // Called without an existence check, unlike EasySaveController.Delete.
            PlayerPrefs.DeleteKey(identifier);
        }

        public bool Exists(string identifier)
        {
            return PlayerPrefs.HasKey(identifier);
        }
    }
}
