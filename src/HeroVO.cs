/*
 * Holds one hero's stats and turns them into values for a given level. Every scaled stat follows
 * one rule: a base amount, a per-level factor and a factor level. Above the factor level the
 * result is base + (level − factorLevel) × factor; otherwise it is the base alone. Attack damage,
 * critical hits and dodges add a UnityEngine.Random roll on top of that rule, and life gets a
 * final 1.5 multiplier. The class keeps no state besides the values set through its properties.
 */
using UnityEngine;
using System;

public class HeroVO {


	private int  heroID;
	private int heroType;
	private string name;

	private string image;
	private string detail;
	/// <summary>
	/// From here on each ability is stored as a triple of base amount, Factor and FactorLevel, and
	/// the matching Get method applies the level rule to that triple.
	/// </summary>
	private int lifeBase;
	private int lifeFactor;
	private int lifeFactorLevel;
	private int attackRangeMin;
	private int attackRangeMax;
	private int attackFactor;
	private int attackFactorLevel;
	private float critRate;
	private float critAmt;
	private float critFactor;
	private int critFactorLevel;
	private bool critAll;
	private float vampireAmt;
	private float vampireFactor;
	private int vampireFactorLevel;
	private bool vampireAll;
	private float sputteringAmt;
	private float sputteringFactor;
	private int sputteringFactorLevel;
	private bool  sputteringAll;
	private float dodgeRate;
	private float dodgeAmt;
	private float dodgeFactor;
	private int dodgeFactorLevel;
	private bool  dodgeAll;
	private int attackSuperimposedAmt;
	private int attackSuperimposedFactor;
	private int attackSuperimposedFactorLevel;
	private float healAmt;
	private float healFactor;
	private int healFactorLevel;
	private bool  healAll;
	private int attackPlusAmt;
	private int attackPlusFactor;
	private int attackPlusFactorLevel;
	private float protectionPercent;
	private float protectionFactor;
	private int protectionFactorLevel;
	private bool protectionAll;

	public HeroVO ()
	{
	}

	public int HeroID {
		get {
			return this.heroID;
		}
		set {
			heroID = value;
		}
	}

	public int HeroType {
		get {
			return this.heroType;
		}
		set {
			heroType = value;
		}
	}

	public string Name {
		get {
			return this.name;
		}
		set {
			name = value;
		}
	}


	public string Image {
		get {
			return this.image;
		}
		set {
			image = value;
		}
	}

	public string Detail {
		get {
			return this.detail;
		}
		set {
			detail = value;
		}
	}

	public int LifeBase {
		get {
			return this.lifeBase;
		}
		set {
			lifeBase = value;
		}
	}

	/// <summary>
	/// Example: lifeBase 100, lifeFactor 10 and lifeFactorLevel 2 at level 5 give 100 + 3 × 10 =
	/// 130, then 130 × 1.5 = 195. At level 1 the base of 100 becomes 150.
	/// </summary>
	public int GetLifeCount(int level)
	{
		int result;
		if (level >= lifeFactorLevel)
		{
			result = lifeBase + (level - lifeFactorLevel) * lifeFactor;
		}
		else
		{
			result = lifeBase;
		}

		// The 1.5 multiplier applies on both branches, and the int cast truncates, so a total of
		// 101 yields 151 rather than 151.5.
		result = (int)(result * 1.5f);
		return result; 

		
	}

	public string GetSpecialSkillDesc(int level)
	{
		return "No";
	}

	public string GetHeroTip(int level)
	{
		return "No" ;
	}

	public int LifeFactor {
		get {
			return this.lifeFactor;
		}
		set {
			lifeFactor = value;
		}
	}

	public int LifeFactorLevel {
		get {
			return this.lifeFactorLevel;
		}
		set {
			lifeFactorLevel = value;
		}
	}

	public int AttackRangeMin {
		get {
			return this.attackRangeMin;
		}
		set {
			attackRangeMin = value;
		}
	}


	/// <summary>
	/// GetAttackMin and GetAttackMax shift both ends of the range by the same level bonus, so
	/// together they bound what GetAttackDamage can return at that level.
	/// </summary>
	public int GetAttackMin(int level)
	{
		if (level >= attackFactorLevel)
		{
			return attackRangeMin + (level - attackFactorLevel) * attackFactor;
		}
		
		return attackRangeMin;
	}

	public int GetAttackMax(int level)
	{
		if (level >= attackFactorLevel)
		{
			return attackRangeMax + (level - attackFactorLevel) * attackFactor;
		}
		
		return attackRangeMax;
	}

	public int GetAttackDamage(int level)
	{
		// Random.Range with int arguments excludes its upper bound, so the + 1 makes
		// attackRangeMax itself reachable; with min 5 and max 8 the roll is 5, 6, 7 or 8.
		int damage = UnityEngine.Random.Range (attackRangeMin,attackRangeMax + 1);
		int result;
		if (level >= attackFactorLevel)
		{
			result = damage + (level - attackFactorLevel) * attackFactor;
		}
		else
		{
			result = damage;
		}

		return result;

			
	}

	public int AttackRangeMax {
		get {
			return this.attackRangeMax;
		}
		set {
			attackRangeMax = value;
		}
	}

	public int AttackFactor {
		get {
			return this.attackFactor;
		}
		set {
			attackFactor = value;
		}
	}

	public int AttackFactorLevel {
		get {
			return this.attackFactorLevel;
		}
		set {
			attackFactorLevel = value;
		}
	}

	public float CritRate {
		get {
			return this.critRate;
		}
		set {
			critRate = value;
		}
	}

	/// <summary>
	/// Returns a damage multiplier rather than a chance: critAmt when the roll hits, otherwise 1.
	/// The two guards check the base critRate and critAmt, so a base rate of zero or less disables
	/// crits at every level, and a critAmt below 1 never lowers damage.
	/// </summary>
	public float GetCriticalAmt(int level)
	{
		if (critRate <= 0f)
		{
			return 1f;
		}

		
		if (critAmt < 1f)
		{
			return 1f;
		}

		
		// The roll is 0 to 999 and the test is inclusive, so a level rate of 0.2 succeeds on rolls
		// 0 through 200.
		if (UnityEngine.Random.Range(0, 1000) <= GetCriticalRate(level) * 1000f)
		{
			return critAmt;
		}
		return 1f;
	}

	
	/// <summary>
	/// At or below critFactorLevel the base rate is returned. Above it the factor is added once per
	/// level with no cap, so the rate can pass 1.
	/// </summary>
	public float GetCriticalRate(int level)
	{
		float result = 0f;
		if (level <= critFactorLevel)
		{
			result = critRate;
		}
		else
		{
			result = critRate + (float)(level - critFactorLevel) * critFactor;
		}

		return result;
			
	}

	public float CritAmt {
		get {
			return this.critAmt;
		}
		set {
			critAmt = value;
		}
	}

	public float CritFactor {
		get {
			return this.critFactor;
		}
		set {
			critFactor = value;
		}
	}

	public int CritFactorLevel {
		get {
			return this.critFactorLevel;
		}
		set {
			critFactorLevel = value;
		}
	}

	public bool CritAll {
		get {
			return this.critAll;
		}
		set {
			critAll = value;
		}
	}

	public float VampireAmt {
		get {
			return this.vampireAmt;
		}
		set {
			vampireAmt = value;
		}
	}

	/// <summary>
	/// Returns the scaled amount itself rather than a roll, leaving the caller to decide how to
	/// apply it.
	/// </summary>
	public float GetVampireAmt(int level)
	{
		
		if (level <= vampireFactorLevel)
		{
			return vampireAmt;
		}
		
		return vampireAmt + (level - vampireFactorLevel) * vampireFactor;

		
	}

	public float VampireFactor {
		get {
			return this.vampireFactor;
		}
		set {
			vampireFactor = value;
		}
	}

	public int VampireFactorLevel {
		get {
			return this.vampireFactorLevel;
		}
		set {
			vampireFactorLevel = value;
		}
	}

	public bool VampireAll {
		get {
			return this.vampireAll;
		}
		set {
			vampireAll = value;
		}
	}

	public float SputteringAmt {
		get {
			return this.sputteringAmt;
		}
		set {
			sputteringAmt = value;
		}
	}

	/// <summary>
	/// The early returns test only the base sputteringAmt: a base of 0 or less yields 0, and a base
	/// of 1 or more yields 1. A base in between gets the level bonus added with no further upper
	/// bound.
	/// </summary>
	public float GetSputteringAmt(int level)
	{
		if (SputteringAmt <= 0f)
		{
			return 0f;
		}

		if (SputteringAmt >= 1f)
		{
			return 1f;
		}

		
		if (level >= sputteringFactorLevel)
		{
			return sputteringAmt + (level - sputteringFactorLevel) * sputteringFactor;
		}

		
		return sputteringAmt;
	}

	
	public float SputteringFactor {
		get {
			return this.sputteringFactor;
		}
		set {
			sputteringFactor = value;
		}
	}

	public int SputteringFactorLevel {
		get {
			return this.sputteringFactorLevel;
		}
		set {
			sputteringFactorLevel = value;
		}
	}

	public bool SputteringAll {
		get {
			return this.sputteringAll;
		}
		set {
			sputteringAll = value;
		}
	}

	public float DodgeRate {
		get {
			return this.dodgeRate;
		}
		set {
			dodgeRate = value;
		}
	}

	public float DodgeAmt {
		get {
			return this.dodgeAmt;
		}
		set {
			dodgeAmt = value;
		}
	}

	/// <summary>
	/// Rolls 0 to 999 against the level-scaled dodge amount with a strict comparison. An amount of
	/// 0.25 dodges on rolls 0 through 249 (25%), 0 never dodges, and 1 or more always dodges.
	/// </summary>
	public bool Dodge(int level)
	{
		float amt = GetDodgeAmt (level);

		if (UnityEngine.Random.Range(0, 1000) < amt * 1000f)
		{
			return true;
		}
		
		
		return false;
	}

	public float GetDodgeAmt(int level)
	{
		float result;
		if (level <= dodgeFactorLevel)
		{
			result = dodgeRate;
		}
		else
		{
			result = dodgeRate + (level - dodgeFactorLevel) * dodgeFactor;
		}

		return result;
			
	}



	public float DodgeFactor {
		get {
			return this.dodgeFactor;
		}
		set {
			dodgeFactor = value;
		}
	}

	public int DodgeFactorLevel {
		get {
			return this.dodgeFactorLevel;
		}
		set {
			dodgeFactorLevel = value;
		}
	}

	public bool DodgeAll {
		get {
			return this.dodgeAll;
		}
		set {
			dodgeAll = value;
		}
	}

	public int AttackSuperimposedAmt {
		get {
			return this.attackSuperimposedAmt;
		}
		set {
			attackSuperimposedAmt = value;
		}
	}

	public int GetAttackSuperimposedAmt(int level)
	{

		if (level >= attackSuperimposedFactorLevel)
		{
			return attackSuperimposedAmt + (level - attackSuperimposedFactorLevel) * attackSuperimposedFactor ;
		}
		
		return attackSuperimposedAmt;
	}

	public int AttackSuperimposedFactor {
		get {
			return this.attackSuperimposedFactor;
		}
		set {
			attackSuperimposedFactor = value;
		}
	}

	public int AttackSuperimposedFactorLevel {
		get {
			return this.attackSuperimposedFactorLevel;
		}
		set {
			attackSuperimposedFactorLevel = value;
		}
	}

	public float HealAmt {
		get {
			return this.healAmt;
		}
		set {
			healAmt = value;
		}
	}

	/// <summary>
	/// The float sum is cast to int, which truncates toward zero: healAmt 10.5, healFactor 1.2 and
	/// healFactorLevel 1 at level 3 give 12.9, so 12 is returned.
	/// </summary>
	public int GetHealAmt(int level)
	{
		if (level >= healFactorLevel)
		{
			return (int)(HealAmt + (level - healFactorLevel) * healFactor );
		}
		
		return (int)HealAmt;
	}

	public float HealFactor {
		get {
			return this.healFactor;
		}
		set {
			healFactor = value;
		}
	}

	public int HealFactorLevel {
		get {
			return this.healFactorLevel;
		}
		set {
			healFactorLevel = value;
		}
	}

	public bool HealAll {
		get {
			return this.healAll;
		}
		set {
			healAll = value;
		}
	}

	public int AttackPlusAmt {
		get {
			return this.attackPlusAmt;
		}
		set {
			attackPlusAmt = value;
		}
	}

	public int GetAttackPlusAmt(int level)
	{
		if (level >= attackPlusFactorLevel)
		{
			return attackPlusAmt + (level - attackPlusFactorLevel) * attackPlusFactor;
		}
		return attackPlusAmt;
	}

	public int AttackPlusFactor {
		get {
			return this.attackPlusFactor;
		}
		set {
			attackPlusFactor = value;
		}
	}

	public int AttackPlusFactorLevel {
		get {
			return this.attackPlusFactorLevel;
		}
		set {
			attackPlusFactorLevel = value;
		}
	}

	public float ProtectionPercent {
		get {
			return this.protectionPercent;
		}
		set {
			protectionPercent = value;
		}
	}

	public float ProtectionFactor {
		get {
			return this.protectionFactor;
		}
		set {
			protectionFactor = value;
		}
	}

	public int ProtectionFactorLevel {
		get {
			return this.protectionFactorLevel;
		}
		set {
			protectionFactorLevel = value;
		}
	}

	/// <summary>
	/// Unlike the heal amount, the protection value stays a float and is returned without any
	/// clamp.
	/// </summary>
	public float GetProtectionAmt(int level)
	{
		if (level >= protectionFactorLevel)
		{
			return protectionPercent + (level - protectionFactorLevel) * ProtectionFactor;
		}
		return protectionPercent;
	}

	public bool ProtectionAll {
		get {
			return this.protectionAll;
		}
		set {
			protectionAll = value;
		}
	}
}
