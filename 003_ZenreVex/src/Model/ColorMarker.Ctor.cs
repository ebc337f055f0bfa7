using System;

namespace ZenreVex.Model
{
	public partial class ColorMarker
	{
		/// <summary>
		/// A marker is known by its Id (a player's marker is looked up among the configured ones by it), so each new
		/// marker gets its own; a stored marker's Id replaces it when it is read. The default markers have fixed Ids
		/// (ConfigColorMarkers.Default), so players' markers still match them after a restart.
		/// </summary>
		public ColorMarker()
		{
			Id = Guid.NewGuid();
		}
	}
}
