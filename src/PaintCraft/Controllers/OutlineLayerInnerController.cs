/*
 * Declares an empty singleton component with no members of its own.
 */
using PaintCraft.Utils;
using UnityEngine;

namespace PaintCraft.Controllers
{
	public class OutlineLayerInnerController : Singleton<OutlineLayerInnerController> {

    }
}
