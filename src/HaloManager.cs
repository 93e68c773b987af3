/*
 * A lazily created singleton that holds combat modifiers in two parallel sets of fields, one for
 * the player character and one for the AI opponent. Dodge and critical checks roll
 * Random.Range(0,1000) against rate*1000. A rate of 0.25 succeeds on rolls 0 to 249, a 25% chance,
 * and a critical returns its multiplier or else 1. The superimposed attack total grows with each
 * CharacterAttack or AIAttack call. The Reset methods zero the base values but not the accumulated
 * ...Current totals.
 */
using UnityEngine;

public class HaloManager
{
	public const int HALO_CRITICAL = 1;
	public const int HALO_VAMPIRE = 2;
	public const int HALO_DODGE = 3;
	public const int HALO_ATTACK_PLUS = 4;
	public const int HALO_ATTACK_SUPERIMPOSED = 5;
	
	private static HaloManager _instance;
	
	#region SelfCharacterAttr
	private float critRate;
	private float critAmt;
	private float vampireAmt;
	private float dodgeAmt;
	private int attackPlusAmt;
	private int attackSuperimposedAmt;
	private int attackSuperimposedAmtCurrent;
	private float protectionAmt;
	#endregion
	
	#region OpponentCharacterAttr
	private float aiCritRate;
	private float aiCritAmt;
	private float aiVampireAmt;
	private float aiDodgeAmt;
	private int aiAttackPlusAmt;
	private int aiAttackSuperimposedAmt;
	private int aiAttackSuperimposedAmtCurrent;
	private float aiProtectionAmt;
	#endregion
	
	private HaloManager()	{}
	
	public static HaloManager GetInstance()
	{
		if(_instance == null)
		{
			_instance = new HaloManager();
		}
		return _instance;
	}
	
	public void InitCharacterHalo()
	{
		Debug.Log("InitCharacterHalo dodgeAmt ="+dodgeAmt);
		UpdateCharacterHalo();
	}
	
	public void InitAIHalo()
	{
		UpdateAIHalo();
	}
	
	public void UpdateCharacterHalo()
	{
		
	}
	
	public void UpdateAIHalo()
	{
		
	}
	
	public void ResetCharacterHalo()
	{
		critRate = 0;
		critAmt = 0;
		vampireAmt = 0;
		dodgeAmt = 0;
		attackPlusAmt = 0;
		attackSuperimposedAmt = 0;
		protectionAmt = 0;
	}
	
	public void ResetAIHalo()
	{
		aiCritRate = 0;
		aiCritAmt = 0;
		aiVampireAmt = 0;
		aiDodgeAmt = 0;
		aiAttackPlusAmt = 0;
		aiAttackSuperimposedAmt = 0;
		aiProtectionAmt = 0;
	}
	
	public bool AIHaloDodge()
	{
		if(aiDodgeAmt<=0)
			return false;
		
		// Rolls run from 0 to 999, so a dodge amount of 1 or more succeeds on every roll.
		if(UnityEngine.Random.Range(0,1000) < aiDodgeAmt*1000)
			return true;
		
		return false;
	}
	
	public bool CharacterHaloDodge()
	{
		if(dodgeAmt<=0)
			return false;
		
		if(UnityEngine.Random.Range(0,1000) < dodgeAmt*1000)
			return true;
		
		return false;
	}
	
	public float AIHaloCritical()
	{
		// A multiplier of 1 or less, or a rate of zero or below, returns 1 without rolling.
		if(aiCritAmt <= 1)
			return 1f;
		if(aiCritRate<=0)
			return 1f;
		
		if(UnityEngine.Random.Range(0,1000) < aiCritRate*1000)
			return aiCritAmt;
		
		return 1f;
	}
	
	public float CharacterHaloCritical()
	{
		if(critAmt <= 1)
			return 1f;
		if(critRate<=0)
			return 1f;
		
		if(UnityEngine.Random.Range(0,1000) < critRate*1000)
			return critAmt;
		
		return 1f;
	}
	
	public float AIVampire()
	{
		return aiVampireAmt;
	}
	
	public float CharacterVampire()
	{
		return vampireAmt;
	}
	
	public int AIAttackPlusAmt()
	{
		return aiAttackPlusAmt;
	}
	
	public int CharacterAttackPlusAmt()
	{
		return attackPlusAmt;
	}
	
	public int AIAttackSuperimposedAmt()
	{
		return aiAttackSuperimposedAmtCurrent;
	}
	
	public int CharacterAttackSuperimposedAmt()
	{
		return attackSuperimposedAmtCurrent;
	}
	
	public void CharacterAttack()
	{
		// Adds the step on every attack; for example, a step of 3 gives a total of 9 after three
		// calls, until the total is changed elsewhere.
		attackSuperimposedAmtCurrent += attackSuperimposedAmt;
	}
	
	public float AIProtectionAmt()
	{
		return aiProtectionAmt;
	}
	
	public float CharacterProtectionAmt()
	{
		return protectionAmt;
	}
	
	public void AIAttack()
	{
		aiAttackSuperimposedAmtCurrent += aiAttackSuperimposedAmt;
	}
	
}
