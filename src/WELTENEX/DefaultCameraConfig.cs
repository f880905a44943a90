/*
 * Concrete camera config that keeps the base behaviour unchanged.
 */
using UnityEngine;

namespace WELTENEX
{
	public class DefaultCameraConfig : CameraConfig
	{
		
	}
}
