/*
 * Supports editing a sale's payments, discount and addition in a Windows Forms PropertyGrid, with
 * labels taken from a multi-language message table. sale_prop holds one optional amount per
 * payment type, plus one discount or addition value. Its MLDisplayNameAttribute and
 * MLCategoryAttribute work out their text each time they are read, through Program.msg or
 * Program.paytype_names. cb_list pairs text with an integer for list controls, and my_Hashtable
 * looks entries up by translated key.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace ECR3
{
	internal class cb_list
	{
		private int _value;
		private string _display;
		public cb_list(string display, int value)
		{
			_value = value;
			_display = display;
		}
		public int Value { get { return _value; } }
		public string Display { get { return _display; } set { _display = value; } }
		/// <summary>
		/// List controls that show items through ToString display the text, while Value carries the
		/// integer.
		/// </summary>
		public override string ToString() { return Display; }
	}

	/// <summary>
	/// Atributi koji pretvaraju string u string na osnovu multy language rječnika.
	/// </summary>
	internal class MLDisplayNameAttribute : DisplayNameAttribute
	{
		private string key;
		public MLDisplayNameAttribute(string name)
		{ key = name; }
		public override string DisplayName
		{
			get
			{
				// A leading digit marks a payment-type index, so "2" shows
				// Program.paytype_names[2]. Any other key is translated.
				if (Char.IsNumber(key[0]))
					return Program.paytype_names[int.Parse(key)];
				return Program.msg(key, Program.lang, key);
			}
		}
	}

	internal class MLCategoryAttribute : CategoryAttribute
	{
		private string key;
		public MLCategoryAttribute(string name)
		{ key = name; }
		/// <summary>
		/// The value argument is ignored, and the category text always comes from the stored key.
		/// </summary>
		protected override string GetLocalizedString(string value)
		{ return Program.msg(key, Program.lang, key); }
	}

	public class sale_prop
	{

		private System.Decimal? dp;		// discount percent
		private System.Decimal? dv;		// discount value
		private System.Decimal? ap;		// addition percent
		private System.Decimal? av;		// addition value
		
		public object[] paid;			// vrijednost placanja
		public System.Windows.Forms.PropertyGrid owner;

		/// <summary>
		/// Every discount and addition setter calls this first, so at most one of the four is set.
		/// For example, setting discount_value after discount_percent clears the percent.
		/// </summary>
		private void clean_ad()
		{
			dp = dv = ap = av = null;
		}

		private System.Decimal? round(object value)
		{
			// Unboxes to Decimal and rounds to Program.decimal_point places. A null box stays
			// null.
			if (value != null)
				return Decimal.Round((Decimal)value, Program.decimal_point);
			return null;
		}

		private void set_paid(int i, object value) { paid[i] = round(value); }


		/// <summary>
		/// paid0 to paid4 read indices 0 to 4, so they need at least five payment types in paid.
		/// </summary>
		[MLDisplayName("0"), MLCategory("sale_doc_paid"), DefaultValue(typeof(Nullable<Decimal>), null)]
		public Nullable<System.Decimal> paid0 { get { return (Nullable<System.Decimal>)paid[0]; } set { set_paid(0, value); } }
		[MLDisplayName("1"), MLCategory("sale_doc_paid"), DefaultValue(typeof(Nullable<Decimal>), null)]
		public Nullable<System.Decimal> paid1 { get { return (Nullable<System.Decimal>)paid[1]; } set { set_paid(1, value); } }
		[MLDisplayName("2"), MLCategory("sale_doc_paid"), DefaultValue(typeof(Nullable<Decimal>), null)]
		public Nullable<System.Decimal> paid2 { get { return (Nullable<System.Decimal>)paid[2]; } set { set_paid(2, value); } }
		[MLDisplayName("3"), MLCategory("sale_doc_paid"), DefaultValue(typeof(Nullable<Decimal>), null)]
		public Nullable<System.Decimal> paid3 { get { return (Nullable<System.Decimal>)paid[3]; } set { set_paid(3, value); } }
		[MLDisplayName("4"), MLCategory("sale_doc_paid"), DefaultValue(typeof(Nullable<Decimal>), null)]
		public Nullable<System.Decimal> paid4 { get { return (Nullable<System.Decimal>)paid[4]; } set { set_paid(4, value); } }

		[MLDisplayName("barcode_payment"), MLCategory("sale_doc_misc"), DefaultValue(typeof(string), null), Browsable(false)]
		public string barcode { get; set; }

		/// <summary>
		/// Repaint makes the grid redraw the values that clean_ad cleared. Percents are stored
		/// unrounded, while value amounts are rounded.
		/// </summary>
		[MLDisplayName("sale_disc_percent"), MLCategory("sale_doc_disc"), DefaultValue(typeof(Nullable<Decimal>), null), RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.Repaint)]
		public Nullable<System.Decimal> discount_percent { get { return dp; } set { clean_ad(); dp = value; } }
		
		[MLDisplayName("sale_disc_value"), MLCategory("sale_doc_disc"), DefaultValue(typeof(Nullable<Decimal>), null), RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.Repaint)]
		public Nullable<System.Decimal> discount_value { get { return dv; } set { clean_ad(); dv = round(value); } }
		
		[MLDisplayName("sale_add_percent"), MLCategory("sale_doc_add"), DefaultValue(typeof(Nullable<Decimal>), null), RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.Repaint)]
		public Nullable<System.Decimal> addition_percent { get { return ap; } set { clean_ad(); ap = value; } }
		
		[MLDisplayName("sale_add_value"), MLCategory("sale_doc_add"), DefaultValue(typeof(Nullable<Decimal>), null), RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.Repaint)]
		public Nullable<System.Decimal> addition_value { get { return av; } set { clean_ad(); av = round(value); } }

		public sale_prop()
		{
			paid = new object[Program.paytype_names.Length];
			barcode = "";
		}
	}

	public class my_Hashtable : Hashtable
	{
		public override object this[object key]
		{
			get
			{
				// The key is translated before lookup and a missing entry throws with the
				// translated text, but the setter stores under the raw key.
				string msg = Program.msg(key.ToString(), Program.lang, key.ToString());
				if (!ContainsKey(msg)) throw new Exception(msg);
				return base[msg];
			}
			set
			{
				base[key] = value;
			}
		}
	}
}
