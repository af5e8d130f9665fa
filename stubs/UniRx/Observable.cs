// Stands in for UniRx's observable extensions: Subscribe with an action, SubscribeWithState, AddTo
// (disposed with the component's object) and TakeUntilDisable (ends when the object is disabled).
using System;
using UnityEngine;

namespace UniRx
{
	public static class ObservableExtensions
	{
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
		{
			return source.Subscribe(new Observer<T>(onNext));
		}

		public static IDisposable SubscribeWithState<T, TState>(this IObservable<T> source, TState state, Action<T, TState> onNext)
		{
			return source.Subscribe(new Observer<T>(x => onNext(x, state)));
		}
	}

	public static class DisposableExtensions
	{
		public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
		{
			// A null component is not checked here, so reading its gameObject throws. UniRx
			// instead disposes the subscription at once and returns it.
			return disposable.AddTo(component.gameObject);
		}

		public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
		{
			if (gameObject == null)
			{
				disposable.Dispose();
			}
			else
			{
				gameObject.disposeOnDestroy.Add(disposable);
			}
			return disposable;
		}
	}

	public static class Observable
	{
		public static IObservable<T> TakeUntilDisable<T>(this IObservable<T> source, Component component)
		{
			return source.TakeUntilDisable(component.gameObject);
		}

		public static IObservable<T> TakeUntilDisable<T>(this IObservable<T> source, GameObject gameObject)
		{
			return new UntilDisable<T>(source, gameObject);
		}

		sealed class UntilDisable<T> : IObservable<T>
		{
			readonly IObservable<T> source;
			readonly GameObject gameObject;

			public UntilDisable(IObservable<T> source, GameObject gameObject)
			{
				this.source = source;
				this.gameObject = gameObject;
			}

			public IDisposable Subscribe(IObserver<T> observer)
			{
				IDisposable inner = null;
				Action end = null;
				end = () =>
				{
					gameObject.Disabled -= end;
					inner?.Dispose();
					inner = null;
					observer.OnCompleted();
				};
				gameObject.Disabled += end;
				inner = source.Subscribe(observer);
				return new Subscription(() =>
				{
					gameObject.Disabled -= end;
					inner?.Dispose();
					inner = null;
				});
			}
		}
	}
}
