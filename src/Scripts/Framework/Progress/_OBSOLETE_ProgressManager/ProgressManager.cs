using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Alrenix.Framework.Utility;

namespace Alrenix.Framework.Progress
{
    /// <summary>
    /// Monitors progress of ProgressItems, shows percentage and text if attached to text component
    /// </summary>
    public class ProgressManager : Singleton< ProgressManager >
    {
	    /// <summary>
	    /// List of progress items to monitor added by ProgressItem.Start method
	    /// </summary>
		public List< ProgressItem > ProgressItems;

	    /// <summary>
	    /// Current progress (all collected items / all items) as percentage
	    /// </summary>
	    public float ProgressPercentage;

	    /// <summary>
	    /// Names based on progress items' ID string
	    /// </summary>
		public string[] ProgressItemNames;

	    /// <summary>
	    /// Percentages of each progress item
	    /// </summary>
		public float[] ProgressItemPercentages;

	    /// <summary>
	    /// Text component that the progress manager outputs to if attached to gameobject
	    /// </summary>
	    public Text ProgressText;

	    /// <summary>
	    /// Outputs debug logs
	    /// </summary>
	    public bool LoggingEnabled;

        #region Unity Methods

		protected override void AwakeSingleton()
		{
			if ( ProgressItems == null )
				ProgressItems = new List< ProgressItem >();
		}

	    private void Start()
	    {
		    RecalculateProgress();
	    }

	    private bool isDirty = true;

        /// <summary>
        /// Marks dirty, progress will be recalculated next update
        /// </summary>
        public void SetDirty()
        {
            isDirty = true;
        }

	    private void Update()
	    {
		    if ( isDirty ) {
                isDirty = false;
				RecalculateProgress();
			}
	    }

	    #endregion

	    #region Public Methods

	    /// <summary>
	    /// Adds a Progress item to be monitored
	    /// </summary>
	    /// <param name="instance">ProgressItem to monitor</param>
	    public void AddProgressItem( ProgressItem instance )
        {
            ProgressItems.Add( instance );

			SortProgressItems ();
        }

        #endregion

        #region Private Methods

		private void SortProgressItems ()
        {
            ProgressItems.Sort(
                delegate( ProgressItem x, ProgressItem y )
                {
                    if ( x == null && y == null ) {
                        return 0;
                    }
                    else if ( x == null ) {
                        return 1;
                    }
                    else if ( y == null ) {
                        return -1;
                    }
                    else {
                        return - x.SortPriority.CompareTo( y.SortPriority );
                    }
                } );
        }

        private void RecalculateProgress()
        {
            int progressItemCount = ProgressItems.Count;
            float totalProgress = 0;

            ProgressItemNames = new string[ progressItemCount ];
            ProgressItemPercentages = new float[ progressItemCount ];

			for ( int i = 0; i < progressItemCount; i++ ) {
				float percentage = ProgressItems[ i ].Progress.Percentage;
				totalProgress += 1f / progressItemCount * percentage;

				ProgressItemNames[ i ] = ProgressItems[ i ].ID;
				ProgressItemPercentages[ i ] = percentage;
			}

            ProgressPercentage = totalProgress;

            LogString( "Progress: " + ProgressPercentage );

			if ( ProgressText != null ) {
				ProgressText.text = this.PrintProgress();
			}
        }

		private string PrintProgress()
		{
			int amount = this.ProgressItems.Count;

			string progressText = string.Empty;

			progressText = progressText + "Progress: " + ProgressPercentage.ToString( "F2" ) + "%\n";

			for ( int i = 0; i < amount; i++ ) {
				progressText = progressText + ProgressItemNames[ i ] + ": " + ProgressItemPercentages[ i ].ToString( "F2" ) + "%\n";
			}

			return progressText;
		}

        private void LogString( String str )
        {
            if (LoggingEnabled)
            {
                Debug.Log(str);
            }
        }
        #endregion
    }
}
