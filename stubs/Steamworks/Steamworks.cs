// Stand-in for Steamworks.NET and its SteamManager: a Steam client that is always running here,
// with the persona name taken from the USER environment variable, and an overlay that F12 opens
// and closes. SteamManager dispatches the overlay's GameOverlayActivated_t callback each frame, as
// SteamAPI.RunCallbacks does, to every handler registered through Callback<T>.Create whose owner
// still exists.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
	static bool initialized;
	static bool overlayOpen;
	public static bool Initialized { get { return initialized; } }

	void Awake() { initialized = true; }

	void Update()
	{
		if (!Input.GetKeyDown(KeyCode.F12)) return;
		overlayOpen = !overlayOpen;
		Steamworks.Callback<Steamworks.GameOverlayActivated_t>.Dispatch(
			new Steamworks.GameOverlayActivated_t { m_bActive = (byte)(overlayOpen ? 1 : 0) });
	}
}

namespace Steamworks
{
	public struct GameOverlayActivated_t
	{
		public byte m_bActive;
	}

	public static class SteamFriends
	{
		public static string GetPersonaName() { return Environment.GetEnvironmentVariable("USER") ?? "player"; }
	}

	public sealed class Callback<T>
	{
		public delegate void DispatchDelegate(T param);
		static readonly List<Callback<T>> registered = new List<Callback<T>>();
		readonly DispatchDelegate handler;

		Callback(DispatchDelegate handler) { this.handler = handler; }

		public static Callback<T> Create(DispatchDelegate func)
		{
			Callback<T> callback = new Callback<T>(func);
			registered.Add(callback);
			return callback;
		}

		internal static void Dispatch(T param)
		{
			registered.RemoveAll(c => c.handler.Target is UnityEngine.Object owner && owner == null);
			foreach (Callback<T> c in registered.ToArray()) c.handler(param);
		}
	}
}
