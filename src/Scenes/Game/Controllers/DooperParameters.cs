using System;
using DG.Tweening;
using UnityEngine;

namespace MelleVel.Scenes.Game.Controllers
{
	/// <summary>
	/// One flight of FlyingCoinController: Count elements leave StartPosition one after another (Delay apart) and
	/// fly to EndPosition (the currency's counter when unset) in Speed seconds. ShowBefore shows the waiting
	/// elements at the start; ProcessCompiledAnimation may append steps after each element's flight.
	/// </summary>
	public class DooperParameters
	{
		public Vector3 StartPosition;
		public Vector3? EndPosition;
		public int Count = 1;
		public float Delay = .1f;
		public Ease Easing = Ease.InOutSine;
		public float Speed = .5f;
		public bool ShowBefore;
		public Action<Sequence, Transform> ProcessCompiledAnimation;
	}
}
