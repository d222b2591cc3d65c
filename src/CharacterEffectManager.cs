/*
 * Holds the two effect objects handed to player-side and NPC-side characters.
 */
using UnityEngine;

public class CharacterEffectManager : MonoBehaviour {

    public CharacterEffect m_PlayerEffect;
    public CharacterEffect m_NPCEffect;
}
