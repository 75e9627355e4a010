/*
 * Keeps a table of ArrayList values keyed by string on top of DictionaryBase, so callers get typed
 * Add, Contains, Remove and an indexer instead of object casts. The protected hooks reject any
 * entry whose key is not exactly String or whose value is not exactly ArrayList. Type.GetType
 * compares exact types, so a subclass of ArrayList is refused as well.
 */
using System;
using System.Collections;

[Serializable()]
public class KeywordDictionary : DictionaryBase
{
	const string cKeyType = "System.String";
	const string cValueType = "System.Collections.ArrayList";

	public ArrayList this[string key]
	{
		get
		{
			// Reading a key that is not present returns null rather than throwing, as the
			// underlying Hashtable does.
			return((ArrayList)Dictionary[key]);
		}
		set
		{
			// A new key is added and an existing key has its list replaced; either way
			// DictionaryBase runs OnValidate and then OnSet first.
			Dictionary[key] = value;
		}
	}

	public ICollection Keys
	{
		get
		{
			return(Dictionary.Keys);
		}
	}

	public ICollection Values
	{
		get
		{
			return(Dictionary.Values);
		}
	}

	public void Add(string key, ArrayList value)
	{
		Dictionary.Add(key, value);
	}

	public bool Contains(string key)
	{
		return(Dictionary.Contains(key));
	}

	public void Remove(string key)
	{
		Dictionary.Remove(key);
	}

	protected override void OnInsert(Object key, Object value)
	{
		// DictionaryBase calls OnValidate ahead of this hook on Add, so an insert is checked twice
		// against the same rule.
		if (key.GetType() != Type.GetType(cKeyType))
		{
			throw new ArgumentException("key must be of type String.", "key");
		}

		if (value.GetType() != Type.GetType(cValueType))
		{
			throw new ArgumentException("value must be of type String.", "value");
		}
	}

	protected override void OnRemove(Object key, Object value)
	{
		// Only the key is checked on removal, because any stored value has already passed the
		// value check on insert or set.
		if (key.GetType() != Type.GetType(cKeyType))
		{
			throw new ArgumentException("key must be of type String.", "key");
		}
	}

	protected override void OnSet(Object key, Object oldValue, Object newValue)
	{
		if (key.GetType() != Type.GetType(cKeyType))
		{
			throw new ArgumentException("key must be of type String.", "key");
		}

		if (newValue.GetType() != Type.GetType(cValueType))
		{
			throw new ArgumentException("newValue must be of type String.", "newValue");
		}
	}

	protected override void OnValidate(Object key, Object value)
	{
		if (key.GetType() != Type.GetType(cKeyType))
		{
			throw new ArgumentException("key must be of type String.", "key");
		}

		if (value.GetType() != Type.GetType(cValueType))
		{
			throw new ArgumentException("value must be of type String.", "value");
		}
	}
}
