/*
 * Declares an attribute with no members or usage restrictions.
 */
using System;

public class JSONAttribute : Attribute
{	
}
