/*
 * Serializable wrapper so a whole array of player records serializes as one object.
 */
using System;


namespace AssemblyCSharp
{
		[Serializable]
		public class PlayerControllerRecordContainer
		{
			public PlayerControllerRecord[] PlayerRecords;
		}
}
