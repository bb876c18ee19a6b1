// Stand-in for Voxel Busters Native Plugins (VoxelBusters.NativePlugins): the plug-in's client-side state
// (event handlers, open alerts) lasts one start of the program; here that is as long as this hidden object,
// which Host.Reset destroys with every other object.
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	class Session : MonoBehaviour
	{
		static Session current;

		// Called before the state is touched: after a Host.Reset it starts clean.
		internal static void Check()
		{
			if (current != null)
				return;
			GameObject go = new GameObject("[Native Plugins]");
			DontDestroyOnLoad(go);
			current = go.AddComponent<Session>();
			Billing.ClearHandlers();
			NPBinding.UI.CloseAll();
		}
	}
}
