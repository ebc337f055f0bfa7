/*
 * Holds a list of ActionInFilter entries together with a string hash.
 */
using System.Collections.Generic;
using ZenreVex.Model;

namespace ZenreVex
{
	public class ActionInFilterRow
	{
		public List<ActionInFilter> Actions;
		public string ActionsHash;
	}
}
