namespace EvmeTo{
	public class Interpolation {
		public static readonly Interpolation bounceOut = new Interpolation();

		// Bounce-out easing: 0 at the start, 1 at the end, with three falling bounces between.
		public float Apply(float a){
			if(a < 1/2.75f){
				return 7.5625f*a*a;
			}
			if(a < 2/2.75f){
				a -= 1.5f/2.75f;
				return 7.5625f*a*a + 0.75f;
			}
			if(a < 2.5f/2.75f){
				a -= 2.25f/2.75f;
				return 7.5625f*a*a + 0.9375f;
			}
			a -= 2.625f/2.75f;
			return 7.5625f*a*a + 0.984375f;
		}
	}
}
