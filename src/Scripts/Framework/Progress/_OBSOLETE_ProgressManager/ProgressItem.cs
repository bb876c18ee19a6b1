using UnityEngine;

namespace Alrenix.Framework.Progress
{
	/// <summary>
	/// Base class for component that can be used by the progress manager to show progress of activities e.g. Actress poses collected
	/// </summary>
	public abstract class ProgressItem : MonoBehaviour
	{
		/// <summary>
		/// Progress of activities e.g. Actress poses collected / Total Actress poses 
		/// </summary>
		public ProgressFraction Progress{ get { return GetProgress(); } }

		/// <summary>
		/// Unnamed progress item
		/// </summary>
		public string ID = "(Unnamed progress item)";
		
		/// <summary>
		/// Sort priority for adding into progress manager
		/// </summary>
		[HideInInspector]
		public int SortPriority;

        [HideInInspector]
        public bool Enabled = true;
		
		#region Unity Methods
		
		void Start()
		{
			OnStart ();

            if ( Enabled )
                Alrenix.Framework.Utility.Singleton<ProgressManager>.Instance.AddProgressItem( this );
		}
		
		protected virtual void OnStart()
		{
		}

		#endregion

		#region Interface
		protected abstract ProgressFraction GetProgress();
		#endregion

		#region Accesssors

		public abstract string GetName { get; }

		#endregion
	}
}
