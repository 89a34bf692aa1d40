/*
 * One chart entry: a start position, an end position and the score it adds; the music classes pass
 * these to Add.
 */
using Microsoft.Xna.Framework;

namespace StarMusic
{
	struct MusicScore
	{
		public Vector2 startposition;

		public Vector2 endposition;

		public int addscore;

		public MusicScore(Vector2 startposition, Vector2 endposition, int addscore)
		{
			this.startposition = startposition;
			this.endposition = endposition;
			this.addscore = addscore;
		}

	}
}
