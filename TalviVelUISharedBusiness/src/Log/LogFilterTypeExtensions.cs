/*
 * Translates the UI LogFilterType into the shared constant sent to the agent; values other than
 * the three listed throw ArgumentOutOfRangeException.
 */
using System;

using BamsLogFilterType = TalviVel.Shared.Constants.LogFilterType;

namespace TalviVel.UI.Shared.Business.Log
{
	internal static class LogFilterTypeExtensions
	{
		internal static BamsLogFilterType ToBamsLogFilterType( this LogFilterType logFilterType )
		{
			switch( logFilterType )
			{
				case LogFilterType.Errors:
					return BamsLogFilterType.Errors;
				case LogFilterType.Errors_Warnings:
					return BamsLogFilterType.ErrorsAndWarnings;
				case LogFilterType.None:
					return BamsLogFilterType.None;
				default:
					throw new ArgumentOutOfRangeException( logFilterType.ToString() );
			}
		}
	}
}
