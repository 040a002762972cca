/*
 * Log prefix kinds: None 0 as the default and CityBuilder 1.
 */
using DaldeRio.Core;

public enum LogPrefixKind
{
	None = 0,
	CityBuilder = 1
}
