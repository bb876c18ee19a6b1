/*
 * A static facade over a swappable ISaveController, which starts as an EasySaveController. Each
 * save, load, delete and exists call is forwarded to the current controller unless stopSaving is
 * set. When it is set, saves and deletes do nothing, and loads return default(T), null or false.
 * DeleteAndStopSaving cannot be undone: it wipes storage, drops the controller and sets the flag,
 * and nothing in this class clears the flag again.
 */
using UnityEngine;
using Alrenix.Framework.Utility;

namespace Alrenix.Framework.Saving
{
	public static class SaveManager {

        private static ISaveController saveController = new EasySaveController();
        private static bool stopSaving = false;

        /// <summary>
        /// T is not used; the new controller handles every later call.
        /// </summary>
        public static void SetSaveController<T>(ISaveController saveControllerImpl)
        {
            saveController = saveControllerImpl;
        }

        public static void Save<T>(T param, string identifier)
        {
            if(!stopSaving)
                saveController.Save<T>(param, identifier);
        }

        public static void SaveArray<T>(T[] param, string identifier)
        {
            if(!stopSaving)
                saveController.SaveArray<T>(param, identifier);
        }

        public static void Save2DArray<T>(T[,] param, string identifier)
        {
            if(!stopSaving)
                saveController.Save2DArray<T>(param, identifier);
        }

        public static void Save3DArray<T>(T[,,] param, string identifier)
        {
            if(!stopSaving)
                saveController.Save3DArray<T>(param, identifier);
        }

        public static T Load<T>(string identifier)
        {
            // With stopSaving set, the controller is never called, which matters once
            // DeleteAndStopSaving has set it to null.
            return stopSaving ? default(T) : saveController.Load<T>(identifier);
        }

        public static T[] LoadArray<T>(string identifier)
        {
            return stopSaving ? null : saveController.LoadArray<T>(identifier);
        }

        public static T[,] Load2DArray<T>(string identifier)
        {
            return stopSaving ? null : saveController.Load2DArray<T>(identifier);
        }

        public static T[,,] Load3DArray<T>(string identifier)
        {
            return stopSaving ? null : saveController.Load3DArray<T>(identifier);
        }

        public static object LoadObject(string identifier)
        {
            return stopSaving ? null : saveController.LoadObject(identifier);
        }

        public static void Delete(string identifier)
        {
            if(!stopSaving)
                saveController.Delete(identifier);
        }

        public static void DeleteAll()
        {
            if(!stopSaving)
                saveController.DeleteAll();
        }

        /// <summary>
        /// DeleteAll must run before the controller is set to null. Afterwards every method
        /// short-circuits on stopSaving, and even a later SetSaveController leaves saving disabled.
        /// </summary>
        public static void DeleteAndStopSaving()
        {
            saveController.DeleteAll();
            saveController = null;
            stopSaving = true;
        }

        public static bool Exists(string identifier)
        {
            // The && skips the controller once saving has stopped, so a null controller is never
            // called here.
            return !stopSaving && saveController.Exists(identifier);
        }
	}
	
}
