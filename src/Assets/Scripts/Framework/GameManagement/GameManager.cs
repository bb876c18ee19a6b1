/*
 * Singleton holding launch flags for the game. Start reads them once, adding an FPS component or
 * logging a first launch, so SetViewFPS and SetFirstGame must run before Start to have any effect.
 * SetTimeCheatPrevention also copies its value into TimeUtility.UnbiasedTimeEnabled.
 */
using UnityEngine;
using Alrenix.Framework.Utility.Development;
using Alrenix.Framework.Utility;


namespace Alrenix.Framework.GameManager
{
	public class GameManager : Singleton< GameManager >
	{

		private bool firstGame;

		private bool viewFPS;

        private bool timeCheatPreventionActive = true;

		public bool FirstGame
		{
			get { return firstGame; }
		}

		public bool ViewFPS
		{
			get { return viewFPS; }
		}

		public bool TimeCheatPreventionActive
		{
			get { return timeCheatPreventionActive; }
		}

		public void SetFirstGame( bool val )
		{
			firstGame = val;
		}

		public void SetViewFPS( bool val )
		{
			viewFPS = val;
		}

		public void SetTimeCheatPrevention (bool val)
		{
			timeCheatPreventionActive = val;
			// Keeps TimeUtility in step with the flag each time the setter is used.
			TimeUtility.UnbiasedTimeEnabled = timeCheatPreventionActive;
		}


		private void Start()
		{
			if ( ViewFPS ) {
				gameObject.AddComponent< FPS >();
			}

			if ( FirstGame ) {
				Debug.Log( "First launch!" );
			}
		}
	}
}
