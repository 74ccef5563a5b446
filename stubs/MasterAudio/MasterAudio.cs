// Stand-in for Master Audio (sound buses and playlist); not the plug-in: nothing is played, what would be heard is
// printed and kept. Every sound goes through the one bus the game uses; a muted bus or playlist stays silent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GroupBus
{
	public string busName;
	public bool isMuted;
}

public class MasterAudio : MonoBehaviour
{
	private const string GameplayBus = "GameplaySounds";

	private static readonly Dictionary<string, GroupBus> buses = new Dictionary<string, GroupBus>();
	private static readonly List<KeyValuePair<float, string>> delayed = new List<KeyValuePair<float, string>>();
	private static MasterAudio runner;
	private static string playlistClip;

	public static readonly List<string> PlayedSounds = new List<string>();

	public static bool PlaylistsMuted { get; private set; }

	static MasterAudio()
	{
		GroupBus bus = new GroupBus();
		bus.busName = GameplayBus;
		buses[GameplayBus] = bus;
	}

	public static GroupBus GrabBusByName(string busName)
	{
		GroupBus bus;
		return buses.TryGetValue(busName, out bus) ? bus : null;
	}

	public static void MuteBus(string busName)
	{
		GroupBus bus = GrabBusByName(busName);
		if (bus != null)
		{
			bus.isMuted = true;
		}
	}

	public static void UnmuteBus(string busName)
	{
		GroupBus bus = GrabBusByName(busName);
		if (bus != null)
		{
			bus.isMuted = false;
		}
	}

	public static void PlaySound(string sType)
	{
		PlaySound(sType, 1f, null, 0f);
	}

	public static void PlaySound(string sType, float volumePercentage, float? pitch, float delaySoundTime)
	{
		if (delaySoundTime <= 0f)
		{
			Play(sType);
			return;
		}
		// A delayed sound waits in a small scene object that counts the frames down.
		if (runner == null)
		{
			runner = new GameObject("MasterAudio").AddComponent<MasterAudio>();
			delayed.Clear();
		}
		delayed.Add(new KeyValuePair<float, string>(delaySoundTime, sType));
	}

	public static void MutePlaylist()
	{
		PlaylistsMuted = true;
	}

	public static void UnmutePlaylist()
	{
		if (PlaylistsMuted)
		{
			PlaylistsMuted = false;
			if (playlistClip != null)
			{
				Console.WriteLine("[music] " + playlistClip);
			}
		}
	}

	public static void TriggerPlaylistClip(string clipName)
	{
		playlistClip = clipName;
		if (!PlaylistsMuted)
		{
			Console.WriteLine("[music] " + clipName);
		}
	}

	private static void Play(string sType)
	{
		if (string.IsNullOrEmpty(sType) || buses[GameplayBus].isMuted)
		{
			return;
		}
		PlayedSounds.Add(sType);
		Console.WriteLine("[sound] " + sType);
	}

	private void Update()
	{
		for (int i = 0; i < delayed.Count; i++)
		{
			float left = delayed[i].Key - Time.deltaTime;
			if (left > 0f)
			{
				delayed[i] = new KeyValuePair<float, string>(left, delayed[i].Value);
				continue;
			}
			string sound = delayed[i].Value;
			delayed.RemoveAt(i--);
			Play(sound);
		}
	}
}
