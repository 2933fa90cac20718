/*
 * Web result carrying a string value next to the responding URI kept by BaseResult.
 */
using System;

namespace JalriRen.Models.Web
{
	internal sealed class StringResult : BaseResult
	{
		public string ResultString;

		public StringResult(Uri respondingUri) : base(respondingUri)
		{
		}
	}
}
