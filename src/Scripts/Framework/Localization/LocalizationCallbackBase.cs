using UnityEngine;

namespace Alrenix.Framework
{
	public class LocalizationCallbackBase : MonoBehaviour {

		// This should return the replacement string
		public virtual string GetReplacedStat ()
		{
			return "REPLACED STAT";
		}
	}

}
