/*
 * Static event hub for in-game notifications: each static method raises its matching event, so
 * listeners such as InGamePanelStress receive damage, KO, next-target, critical and fever updates.
 * Every event starts with an empty delegate, so raising one with no subscribers does not throw.
 */
using UnityEngine;

public class InGameSystemEvent
{
	public static event System.Action< Character, Character > 			KO_EVENT = delegate { };
	public static event System.Action< BaseCharacter, int > 			DAMAGE_EVENT = delegate { };
	public static event System.Action< Character > 						NEXT_CHARACTER_EVENT = delegate { };

	public static event System.Action 									CRITICAL_EFFECT_EVENT = delegate { };

	public static event System.Action< bool > 							FEVER_EFFECT_EVENT = delegate { };

	public static void DamageEvent( BaseCharacter damageChar, int damage ) {
		DAMAGE_EVENT( damageChar, damage );
	}
	
	public static void KoEvent( Character koChar, Character nextChar ) {
		KO_EVENT( koChar, nextChar );
	}
	
	public static void NextCharacterEvent( Character nextChar ) {
		NEXT_CHARACTER_EVENT( nextChar );
	}
	
	public static void CriticalEffectEvent() {
		CRITICAL_EFFECT_EVENT();
	}

	public static void FeverEffectEvent( bool bOn ) {
		FEVER_EFFECT_EVENT( bOn );
	}
}
