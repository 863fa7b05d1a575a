using UnityEngine;

namespace SelteMex
{
		/// <summary>
		/// Pelderix network handler delegate.
		/// </summary>
		public abstract class PELDERIXNetworkHandlerDelegate : MonoBehaviour
		{
				/// <summary>
				/// Networks the call success.
				/// </summary>
				/// <param name="data">Data</param>
				public abstract void NetworkCallSuccess (string data);
	
				/// <summary>
				/// Networks the call failure.
				/// </summary>
				/// <param name="errorMsg">Error message</param>
				public abstract void NetworkCallFailure (string errorMsg);
		}
}
