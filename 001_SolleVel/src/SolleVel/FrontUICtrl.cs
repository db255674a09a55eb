using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace SolleVel
{
	// Generate Id:9c9d34d9-8e03-4c49-9d96-4af8fb24784b
	public class FrontUICtrl : BaseUICtrl
	{

	}
}
