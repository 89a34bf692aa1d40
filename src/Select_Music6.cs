/*
 * Menu entry 6. Its Y is 820 - 100 * selecthead, so it sits at y=220 when selecthead is 6.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
	class Select_Music6 : SelectBase
	{
		public Select_Music6()
			: base("inner_city_sakura_name")
		{
			position = new Vector2(260, 820);
			selectnum = 6;
		}

		public override void Update()
		{
			//操作
			Move();
			position.Y = 820 - 100 * selecthead;
		}
	}
}
