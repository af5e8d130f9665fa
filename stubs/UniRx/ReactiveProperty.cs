// Stands in for UniRx's ReactiveProperty<T>: subscribers get the current value on subscribe, then each
// change (or each SetValueAndForceNotify).
using System;
using System.Collections.Generic;

namespace UniRx
{
	/// <summary>
	/// Unlike UniRx's ReactiveProperty, which is IDisposable and sends OnCompleted to its observers
	/// when disposed, this stub cannot be disposed: subscribers only ever get OnNext and stay
	/// listed until their own subscription is disposed.
	/// </summary>
	public class ReactiveProperty<T> : IObservable<T>
	{
		readonly List<IObserver<T>> observers = new List<IObserver<T>>();
		T value;
		bool hasValue;

		/// <summary>Without a value for reference types; value types start with their default, as in UniRx.</summary>
		public ReactiveProperty()
		{
			hasValue = default(T) != null;
		}

		public ReactiveProperty(T initialValue)
		{
			value = initialValue;
			hasValue = true;
		}

		public bool HasValue
		{
			get { return hasValue; }
		}

		public T Value
		{
			get { return value; }
			set
			{
				if (!hasValue || !EqualityComparer<T>.Default.Equals(this.value, value))
				{
					SetValueAndForceNotify(value);
				}
			}
		}

		public void SetValueAndForceNotify(T value)
		{
			this.value = value;
			hasValue = true;
			foreach (var observer in observers.ToArray())
			{
				observer.OnNext(value);
			}
		}

		public IDisposable Subscribe(IObserver<T> observer)
		{
			observers.Add(observer);
			if (hasValue)
			{
				observer.OnNext(value);
			}
			return new Subscription(() => observers.Remove(observer));
		}

		public override string ToString()
		{
			return value == null ? "null" : value.ToString();
		}
	}

	public class BoolReactiveProperty : ReactiveProperty<bool>
	{
		public BoolReactiveProperty()
		{
		}

		public BoolReactiveProperty(bool initialValue) : base(initialValue)
		{
		}
	}

	sealed class Subscription : IDisposable
	{
		Action dispose;

		public Subscription(Action dispose)
		{
			this.dispose = dispose;
		}

		public void Dispose()
		{
			dispose?.Invoke();
			dispose = null;
		}
	}

	sealed class Observer<T> : IObserver<T>
	{
		readonly Action<T> onNext;

		public Observer(Action<T> onNext)
		{
			this.onNext = onNext;
		}

		public void OnNext(T value)
		{
			onNext(value);
		}

		public void OnError(Exception error)
		{
			throw error;
		}

		public void OnCompleted()
		{
		}
	}
}
