/*
 * Menu entry 7. With selecthead at 7, 920 - 700 puts it at y=220, and it moves 100 pixels per
 * step.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
	class Select_Music7 : SelectBase
	{
		public Select_Music7()
			: base("strange_chip_name")
		{
			position = new Vector2(260, 920);
			selectnum = 7;
		}

		public override void Update()
		{
			//操作
			Move();
			position.Y = 920 - 100 * selecthead;
		}
	}
}
