/*
 * Holds one main-camera table row: distance, field of view and the X and Y rotations as integers,
 * and size as a float. SetData takes the row key as id and converts each column that is present,
 * leaving absent ones unchanged.
 */
using System;
using System.Collections.Generic;

namespace Mango.GameData
{
	public class MainCameraData:GameData<MainCameraData>
	{
        public static readonly string fileName = "main_camera";
        public  int mainCameraDistance 
		{
		  get;
		  protected set;
		}

		public  int mainCameraFov 
		{
		  get;
		  protected set;
		}

		public  int mainCameraRotateX 
		{
		  get;
		  protected set;
		}

		public  int mainCameraRotateY 
		{
		  get;
		  protected set;
		}

		public  float mainCameraSize 
		{
		  get;
		  protected set;
		}

		public override void SetData(KeyValuePair<int,Dictionary<string, string>> _item)
		{
			id = _item.Key;
			Dictionary <string, string> itemValue = _item.Value;
			if (itemValue.ContainsKey("mainCameraDistance"))
			{
				var _v  = itemValue["mainCameraDistance"];
				mainCameraDistance = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("mainCameraFov"))
			{
				var _v  = itemValue["mainCameraFov"];
				mainCameraFov = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("mainCameraRotateX"))
			{
				var _v  = itemValue["mainCameraRotateX"];
				mainCameraRotateX = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("mainCameraRotateY"))
			{
				var _v  = itemValue["mainCameraRotateY"];
				mainCameraRotateY = System.Convert.ToInt32(_v);
			} 	
			if (itemValue.ContainsKey("mainCameraSize"))
			{
				var _v  = itemValue["mainCameraSize"];
				// Size is the only column parsed with Convert.ToSingle, which follows the current
				// culture's decimal separator. The integer columns reject fractional text with a
				// FormatException.
				mainCameraSize = System.Convert.ToSingle(_v);
			} 	
		}
	}
}
