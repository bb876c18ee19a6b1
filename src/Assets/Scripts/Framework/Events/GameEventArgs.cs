using System;

namespace Alrenix.Framework.Events
{
	public class GameEventArgs : EventArgs
	{
		private object[] args;

		public GameEventArgs( params object[] args )
		{
			this.args = args;
		}

		public object[] GetArgs()
		{
			return args;
		}

		public object GetArg( int index )
		{
			return args[ index ];
		}

		public string ArgsToString()
		{
			return string.Join( ", ", args );
		}
	}
}
