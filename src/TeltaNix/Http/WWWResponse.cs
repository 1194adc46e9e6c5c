/*
 * Callback handed a finished request and its WWW object.
 */
using UnityEngine;

namespace TeltaNix.Http
{
	public interface WWWResponse
	{
		void OnWWWResponse(WWWRequest request, WWW www);
	}
}
