/*
 * Three model kinds, marked Serializable so fields of this enum type can be serialized.
 */
using System;

[Serializable]
public enum ModelTypeEnum
{
	NomalCoinType,
	SpecialCoinType,
	CollectionType
}
