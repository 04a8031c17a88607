/*
 * Holds the seed and step of an identity column; values are stored as given, with no check for
 * zero or negative numbers.
 */
namespace rallaVex.SqlGen.SqlDescriptors {
	public class SqlIdentity {
		//Fields:
		private int seed;

		internal int Seed {
			get {
				return seed;
			}
			set {
				seed = value;
			}
		}
			  
		private int increment;

		internal int Increment {
			get {
				return increment;
			}
			set {
				increment = value;
			}
		}

		//Constructors:
		internal SqlIdentity(int seed, int increment) {
			this.seed = seed;
			this.increment = increment;
		}
	}
}
