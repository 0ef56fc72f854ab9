/*
 * Holds an ad configuration: a priority list of strings, a Hashtable map and an active flag. It
 * starts inactive with empty collections, and each part can be replaced through its property.
 */
using System;
using System.Collections.Generic;
using System.Collections;

public class AdsData
{
	List <String> priorityList;
	Hashtable map;
	bool actived;
	public AdsData ()
	{
		actived = false;
		priorityList = new List<String>();
		map = new Hashtable();
	}
	
	public List <String> PriorityList
	{
		get
		{
			return priorityList;
		}
		set
		{
			priorityList = value;
		}
	}
	
	public bool Actived
	{
		get
		{
			return actived;
		}
		set
		{
			actived = value;
		}
	}
	
	public Hashtable Map
	{
		get
		{
			return map;
		}
		set
		{
			map = value;
		}
	}
	
	
}
