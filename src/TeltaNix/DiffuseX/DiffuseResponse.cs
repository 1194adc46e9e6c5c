/*
 * Callback receiving a ResponseCode after a diffuse call.
 */
using UnityEngine;

namespace TeltaNix.DiffuseX
{
	public interface DiffuseResponse
	{
		void OnDiffuseResponse(ResponseCode code);
	}
}
