/*
 * Builds a table of 37 wheel pockets, numbers 0 to 36, each with a colour and an extra integer.
 * The public constructor fills Wheelfields, and each entry in it is made by the private
 * constructor.
 */
using System.Collections.Generic;

namespace RalvoRix.Data {
	public class WheelField {
		public int _number;
		public string _color = "";
		public int _randomNr;
		public List<WheelField> Wheelfields;

		/// <summary>
		/// The object built here only holds the table; its own number, colour and integer keep
		/// their defaults.
		/// </summary>
		public WheelField() {
			Wheelfields = CreateWheelFields();
		}

		/// <summary>
		/// Private, so entries come only from CreateWheelFields. It leaves Wheelfields null and
		/// therefore does not recurse.
		/// </summary>
		private WheelField(int number, string color, int randomNr) {
			_number = number;
			_color = color;
			_randomNr = randomNr;
		}

		private List<WheelField> CreateWheelFields() {
			// Listed in number order, so Wheelfields[n] has number n. Zero is green and the rest
			// are red or black; the third values use each of 1 to 37 exactly once.
			var wheelfields = new List<WheelField> { new WheelField(0, "green", 16), new WheelField(1, "red", 2), new WheelField(2, "black", 22), new WheelField(3, "red", 14), new WheelField(4, "black", 20), new WheelField(5, "red", 35), new WheelField(6, "black", 26), new WheelField(7, "red", 10), new WheelField(8, "black", 32), new WheelField(9, "red", 6), new WheelField(10, "black", 34), new WheelField(11, "black", 30), new WheelField(12, "red", 12), new WheelField(13, "black", 28), new WheelField(14, "red", 4), new WheelField(15, "black", 18), new WheelField(16, "red", 37), new WheelField(17, "black", 24), new WheelField(18, "red", 8), new WheelField(19, "red", 19), new WheelField(20, "black", 3), new WheelField(21, "red", 21), new WheelField(22, "black", 7), new WheelField(23, "red", 33), new WheelField(24, "black", 36), new WheelField(25, "red", 23), new WheelField(26, "black", 15), new WheelField(27, "red", 27), new WheelField(28, "black", 11), new WheelField(29, "black", 9), new WheelField(30, "red", 31), new WheelField(31, "black", 5), new WheelField(32, "red", 17), new WheelField(33, "black", 1), new WheelField(34, "red", 25), new WheelField(35, "black", 13), new WheelField(36, "red", 29) };
			return wheelfields;
		}
	}
}
