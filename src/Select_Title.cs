/*
 * Menu entry 0, drawn with backtotitle. At selecthead 0 it sits at y=220 and moves up 100 pixels
 * per step.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
	class Select_Title : SelectBase
	{
		public Select_Title()
			: base("backtotitle")
		{
			position = new Vector2(200, 220);
			selectnum = 0;
		}

		public override void Update()
		{
			//操作
			Move();
			position.Y = 220 - 100 * selecthead;
		}
	}
}
