using System.Collections.Generic;
using UnityEngine;

using Galrarel;

/// <summary>
/// The party walking the field, one player beside the other. While isMove holds it runs forward.
/// </summary>
[Version("v4")]
public class FieldParty : MonoBehaviour
{
	public float speed = 2f;
	public float space = 1f;
	/// <summary>
	/// The looping footstep sound (a SoundControl key), as the scene sets it.
	/// </summary>
	public string runSoundKey;

	List<FieldPlayer> m_players = new List<FieldPlayer>();
	AudioSource runSound;

	public bool isMove { get; set; }

	public IEnumerable<FieldPlayer> players
	{
		get { return m_players; }
	}

	public void Add(FieldPlayer player)
	{
		m_players.Add(player);
		Place(player, m_players.Count - 1);
	}

	public FieldPlayer Find(FieldCharacter character)
	{
		return m_players.Find(p => p.character == character);
	}

	/// <summary>
	/// Back to the cell's start: the party stands still in line, every player idle.
	/// </summary>
	public void ResetParty()
	{
		isMove = false;
		transform.localPosition = Vector3.zero;
		for (int i = 0; i < m_players.Count; i++) {
			Place(m_players[i], i);
			m_players[i].SetAni(AniNo.Idle);
		}
	}

	public void MoveToward()
	{
		isMove = true;
		foreach (FieldPlayer p in m_players) {
			p.SetAni(AniNo.Run);
		}
	}

	public void Stop()
	{
		isMove = false;
		foreach (FieldPlayer p in m_players) {
			p.SetAni(AniNo.Idle);
		}
	}

	public void PlayRunSound()
	{
		if (runSound == null && string.IsNullOrEmpty(runSoundKey) == false) {
			runSound = SoundControl.PlayFxs(runSoundKey);
		}
	}

	public void StopRunSound()
	{
		if (runSound != null) {
			runSound.Stop();
			runSound = null;
		}
	}

	void Update()
	{
		if (isMove) {
			transform.localPosition += Vector3.forward * speed * Time.deltaTime;
		}
	}

	void Place(FieldPlayer player, int i)
	{
		player.transform.localPosition = new Vector3((i - (m_players.Count - 1) * 0.5f) * space, 0, 0);
		player.transform.localRotation = Quaternion.identity;
	}
}
