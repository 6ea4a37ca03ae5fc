/*
 * Pairs two untyped object values, set in the constructor and reassignable afterwards.
 */
using System;

public class Tuple
{
	public Tuple (object item1, object item2)
	{
		this.item1 = item1;
		this.item2 = item2;
	}
	
	public object item1 { get; set; }
	public object item2 { get; set; }
}
