/*
 * Implements ISaveController by forwarding each call to the ES2 static API. Saves pass straight
 * through. Every load first calls ES2.Exists and, when that is false, returns default(T) or null
 * without calling the loader, so callers must handle a default or null result for a missing
 * identifier. Delete also checks existence first, while DeleteAll calls ES2.DeleteDefaultFolder
 * with no check.
 */
using UnityEngine;

namespace Alrenix.Framework.Saving
{
    public class EasySaveController : ISaveController
    {
        public void Save<T>(T param, string identifier)
        {
            ES2.Save(param, identifier);
        }

        public void SaveArray<T>(T[] param, string identifier)
        {
            // Calls the same ES2.Save overload as Save, while 2D and 3D arrays go through their
            // own ES2 calls.
            ES2.Save(param, identifier);
        }

        public void Save2DArray<T>(T[,] param, string identifier)
        {
            ES2.Save2DArray(param, identifier);
        }

        public void Save3DArray<T>(T[,,] param, string identifier)
        {
            ES2.Save3DArray(param, identifier);
        }

        public T Load<T>(string identifier)
        {
            if(ES2.Exists(identifier))
            {
                return ES2.Load<T>(identifier);
            }

            // For a value type such as int this gives 0, so a missing identifier can't be told
            // apart from a stored zero; call Exists when the difference matters.
            return default(T);
        }

        public T[] LoadArray<T>(string identifier)
        {
            if(ES2.Exists(identifier))
            {
                return ES2.LoadArray<T>(identifier);
            }

            return null;
        }

        public T[,] Load2DArray<T>(string identifier)
        {
            if(ES2.Exists(identifier))
            {
                return ES2.Load2DArray<T>(identifier);
            }

            return null;
        }

        public T[,,] Load3DArray<T>(string identifier)
        {
            if(ES2.Exists(identifier))
            {
                return ES2.Load3DArray<T>(identifier);
            }

            return null;
        }

        public object LoadObject(string identifier)
        {
			if(ES2.Exists(identifier))
			{
            	return ES2.LoadObject(identifier);
			}

			return null;
        }

        public void DeleteAll()
        {
            ES2.DeleteDefaultFolder();
        }

        public void Delete(string identifier)
        {
			if(ES2.Exists(identifier))
			{
            	ES2.Delete(identifier);
			}
        }

        public bool Exists(string identifier)
        {
            return ES2.Exists(identifier);
        }
    } 
}
