/*
 * Serializable session span with a start value and a nullable end value.
 */
using System;
using Newtonsoft.Json;

namespace MelleVel.Server.Serializable.Batch
{
	[Serializable]
	public class BatchSession
	{
		[JsonProperty("start")]
		public long Start;
		
		[JsonProperty("end")]
		public long? End;
	}
}
