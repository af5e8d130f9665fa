/*
 * A UniRx ReactiveProperty of float under its own class name, starting at the given value.
 */
using UniRx;

namespace MelleVel.DataTypes
{
	public class ReactiveFloat : ReactiveProperty<float>
	{
		public ReactiveFloat(float initialValue) : base(initialValue)
		{
		}
	}
}
