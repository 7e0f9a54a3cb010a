/*
 * Plays named Animator states for the hero (makiAnim) and the duel boss (bossAnim), and other
 * scripts reach it through Instance, which Awake sets. Each method starts its state on layer 0 at
 * normalized time 0, so calling it again restarts the clip instead of leaving it running.
 */
using UnityEngine;

/// <summary>
/// Plays the named animation states of the hero and of the duel boss.
/// </summary>
public class AnimationManager : MonoBehaviour {

	public static AnimationManager Instance { get; private set; }

	public Animator makiAnim;
	public Animator bossAnim;

	void Awake () {
		Instance = this;
	}

	public void EntradaDuelo () { makiAnim.Play ("EntradaDuelo", 0, 0); }
	public void MakiMuerte () { makiAnim.Play ("MakiMuerte", 0, 0); }
	public void MakiIdle () { makiAnim.Play ("MakiIdle", 0, 0); }
	public void MakiAtaque () { makiAnim.Play ("MakiAtaque", 0, 0); }
	public void EsperaDuelo () { makiAnim.Play ("EsperaDuelo", 0, 0); }
	public void PoseDuelo () { makiAnim.Play ("PoseDuelo", 0, 0); }
	public void MakiMuerteDuelo () { makiAnim.Play ("MakiMuerteDuelo", 0, 0); }
	public void VictoriaDuelo () { makiAnim.Play ("VictoriaDuelo", 0, 0); }

	public void BossPoseDuelo () { bossAnim.Play ("BossPoseDuelo", 0, 0); }
	public void BossVictoria () { bossAnim.Play ("BossVictoria", 0, 0); }
	public void BossMuerte () { bossAnim.Play ("BossMuerte", 0, 0); }
}
