/*
 * Serializable internal class with no fields, so serializing it carries no data.
 */
using System;

[Serializable]
internal class FromJsonOBtoken
{
}
