/*
 * Base for enum-like classes. Each instance gets an integer Value, by default one more than the
 * last value assigned, and registers itself in a shared list and in a table keyed by value. The
 * counter, list and table are static on this base, so all subclasses share them. Casting an int
 * returns the instance first registered for that value, or creates one named after the number.
 * Comparison and equality use Value only.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class HEEnum : IComparable<HEEnum>, IEquatable<HEEnum>
{
	static int counter = -1;
	static Hashtable hashTable = new Hashtable ();
	protected static List<HEEnum> members = new List<HEEnum>();

	private string Name { get; set; }
	private int Value { get; set; }

	protected HEEnum(string name){
		this.Name = name;
		// For example, with the counter at -1 the first member gets 0; a later member built with
		// value 10 moves the counter to 10, so the next default member gets 11.
		this.Value = HEEnum.counter = HEEnum.counter + 1;
		HEEnum.members.Add (this);

		if (!HEEnum.hashTable.ContainsKey (this.Value)) {
			HEEnum.hashTable.Add (this.Value, this);
		}
	}

	protected HEEnum(string name, int value):this(name){
		// The chained constructor registered this instance under an auto-assigned value. That
		// entry is removed only if it points at this instance, before the instance is re-keyed
		// under the explicit value.
		if (Object.ReferenceEquals (HEEnum.hashTable [this.Value], this)) {
			HEEnum.hashTable.Remove (this.Value);
		}
		this.Value = value;
		HEEnum.counter = value;
		// The first registration for a value wins, so a later instance with a duplicate value
		// stays out of the table and the int cast never returns it.
		if (!HEEnum.hashTable.ContainsKey (value)) {
			HEEnum.hashTable.Add (value, this);
		}
	}

	public override string ToString ()
	{
		return this.Name;
	}

	/// <summary>
	/// Visits members in construction order, including any created by the int cast.
	/// </summary>
	public static void ForEach (Action<HEEnum> action){
		foreach (var member in members) {
			action.Invoke (member);
		}
	}

	public int CompareTo (HEEnum other)
	{
		return this.Value.CompareTo(other.Value);
	}

	public bool Equals (HEEnum other)
	{
		return !Object.ReferenceEquals (other, null) && this.Value.Equals(other.Value);
	}

	public override bool Equals (Object obj)
	{
		if (!(obj is HEEnum)) {
			return false;
		}
		return this.Value == ((HEEnum)obj).Value;
	}

	public override int GetHashCode ()
	{
		HEEnum e = (HEEnum)HEEnum.hashTable [this.Value];
		if (e.Name == this.Name) {
			return base.GetHashCode();
		}
		return e.GetHashCode ();
	}

	public static explicit operator HEEnum(int i){

		if (HEEnum.hashTable.ContainsKey (i)) {
			return (HEEnum)HEEnum.hashTable [i];
		}
		return new HEEnum (i.ToString (), i);
	}

	public static explicit operator int(HEEnum e){
		return e.Value;
	}

	public static bool operator !=(HEEnum e1, HEEnum e2){
		return !(e1 == e2);
	}

	public static bool operator <(HEEnum e1, HEEnum e2){
		return e1.Value < e2.Value;
	}

	public static bool operator <=(HEEnum e1, HEEnum e2){
		return e1.Value <= e2.Value;
	}

	public static bool operator ==(HEEnum e1, HEEnum e2){
		// The reference check covers null == null. Otherwise a non-null left side delegates to
		// Equals, which returns false when the right side is null.
		return Object.ReferenceEquals (e1, e2) || (!Object.ReferenceEquals (e1, null) && e1.Equals (e2));
	}

	public static bool operator >(HEEnum e1, HEEnum e2){
		return e1.Value > e2.Value;
	}

	public static bool operator >=(HEEnum e1, HEEnum e2){
		return e1.Value >= e2.Value;
	}
}
