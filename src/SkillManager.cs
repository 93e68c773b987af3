/*
 * Tracks the last seven element types the player adds and checks whether the newest entries form a
 * known skill pattern. Start stores the instance for GetInstance. InitSkill must run before
 * AddType or AddTypeEx, which would otherwise find a null queue. Each Skill compares its pattern
 * against the queue from the newest entry backwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SkillManager : MonoBehaviour {

	const int QUEUE_SIZE = 7;


	public GameObject skillEffectFirePrefab;
	public GameObject skillEffectWaterPrefab;
	public GameObject skillEffectWoodPrefab;
	public GameObject skillEffectStonePrefab;
	public GameObject skillEffectMetalPrefab;
	public GameObject skillEffectBlackPrefab;
	public GameObject skillEffectWhitePrefab;	


	Queue _queue;
	ArrayList _skills;
	int[] _tempArray;
	DateTime _lastAddTime;
	private const int MIN_ADD_INTERVAL = 100;
	/**
	 * 	技能管理队列
	 * 
	 * 
	 * */

	private static SkillManager _instance;

	// Use this for initialization
	void Start () {
		_instance = this;
		_tempArray = new int[QUEUE_SIZE];
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static SkillManager GetInstance() {
		return _instance;
	}
	
	/// <summary>
	/// Runs once; later calls return early. It creates seven skills a single time, each needing two
	/// consecutive entries of the type equal to its ID.
	/// </summary>
	public void InitSkill () {
		if (_queue != null) {
			return;
		}
		_queue = new Queue();
		_skills = new ArrayList();
		_skills.Add(new Skill(1, 2, 1, 1));
		_skills.Add(new Skill(2, 2, 2, 2));
		_skills.Add(new Skill(3, 2, 3, 3));
		_skills.Add(new Skill(4, 2, 4, 4));
		_skills.Add(new Skill(5, 2, 5, 5));
		_skills.Add(new Skill(6, 2, 6, 6));
		_skills.Add(new Skill(7, 2, 7, 7));
		

		
	}

	public bool AddTypeEx(int type) {
		DateTime now = DateTime.Now;
		// _lastAddTime starts as DateTime.MinValue, so the first call always passes. Later calls
		// within 100 ms are rejected without touching the queue.
		if (now.Subtract(_lastAddTime).TotalMilliseconds < MIN_ADD_INTERVAL) {
			return false;
		}
		_lastAddTime = now;
		if (_queue.Count >= QUEUE_SIZE) {
			_queue.Dequeue();
		}
		
		_queue.Enqueue(type);
		DisplayQueue();
		return CheckSkillsEx();
	}
	
	public void AddType(int type) {
		if (_queue.Count >= QUEUE_SIZE) {
			_queue.Dequeue();
		}
		
		_queue.Enqueue(type);
		DisplayQueue();
		CheckSkills();
	}
	
	public void DisplayQueue() {
	}
	
	
	public bool CheckSkillsEx() {
		
		foreach (Skill aSkill in _skills) {
			if (aSkill.IsFit(_queue)) {
				return true;
			}
		}
		return false;
	}
	
	public void CheckSkills() {
		
		foreach (Skill aSkill in _skills) {
			if (aSkill.IsFit(_queue)) {
				InvokeSkill(aSkill.GetSkillID());
			}
		}
	}
	
	
	
	/// <summary>
	/// Counts how many entries at the newest end share the newest type: a queue of 3, 1, 1, 1
	/// (oldest first) gives 3. An empty queue returns 1.
	/// </summary>
	public int GetRepeatCount() {
		int repeatCount = 1;
		if (_queue.Count <= 0) {
			return repeatCount;
		}
		int index = 0;
		int type;
		
		foreach (int queuedType in _queue) {
			_tempArray[index++] = queuedType;
		}
		type = _tempArray[_queue.Count - 1];
		
		for (int i = _queue.Count - 2; i >= 0; i--) {
			if (_tempArray[i] != type) {
				break;
			}
			
			repeatCount++;
		}
		return repeatCount;
	}
	
	
	public void InvokeSkill (int skillID) {
		bool invoked = false;
	}
	
	
	
	
	class Skill {
		int _skillID;
		int _typeCount;
		int[] _skillTypes;
		int[] _tempArray;
		
		
		
		
		public Skill(int skillID, int count, params int[] types) {
			_skillID = skillID;
			_typeCount = count;
			_skillTypes = new int[QUEUE_SIZE];
			_tempArray = new int[QUEUE_SIZE];
			
			for (int i = 0; i < count; i++) {
				_skillTypes[i] = types[i];
			}
		}
		
		
		
		/// <summary>
		/// The pattern's index 0 is compared with the newest entry, then index 1 with the entry
		/// before it. Skill(2, 2, 2, 2) fits a queue ending 5, 2, 2 but not one ending 2, 5.
		/// </summary>
		public bool IsFit(Queue queue) {
			if (queue.Count < _typeCount) {
				return false;
			}
			
			int index = 0;
			int queueIndex = 0;
			
			
			foreach (int queuedType in queue) {
				_tempArray[queueIndex++] = queuedType;
			}
			
			queueIndex = queue.Count - 1;
			for (; queueIndex >= 0; queueIndex--) {
				if (_tempArray[queueIndex] != _skillTypes[index]) {
					return false;
				}
				index++;
				if (index == _typeCount) {
					//compare over
					return true;
				}
			}
			
			return false;
		}
		
		
		public int GetSkillID() {
			return _skillID;
		}
	}
	
}
