/*
 * Serializable data class holding two public flags, status and eof.
 */
using UnityEngine;
using LitJson;
using System;
using Cross.WebService;

namespace Cross
{
	[Serializable]
	public class CommonJsonObject
	{
		public bool status;
		public bool eof;
	}
}
