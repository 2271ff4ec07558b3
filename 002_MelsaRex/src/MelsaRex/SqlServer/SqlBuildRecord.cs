using System.Collections.Generic;
using System.Globalization;
using System.Linq;

// NOTE: this class is essentially a storage object for its list of FieldData objects.
namespace MelsaRex.SqlServer
{
	internal class SqlBuildRecord
	{
		public readonly List<FieldData> Fields = new List<FieldData>();

		public int Type;

		/// <summary>Converts a record to a string, used only to set the tree node (catalogue column) name.</summary>
		/// <returns>
		///     Returns the value of field 3 (the item number) for Type 400, or "RT" & type & " " & type name,
		///     e.g. "RT230 Basic_handle_orientations", otherwise.
		/// </returns>
		public override string ToString()
		{
			// Throws unless exactly one field has position 3.
			if (Type == 400) return GetField(3).Value;
			// For example, type 230 gives "RT230 Basic_handle_orientations".
			return "RT" + Type + " " + GetTypeString(Type);
		}

		/// <summary>Gets the name of a type number from JALNETIX data.</summary>
		/// <param name="type">The type number in question.</param>
		/// <returns></returns>
		public static string GetTypeString(int type)
		{
			// The result is also used as the SQL table name. Some names contain spaces, which is
			// why queries wrap them in brackets.
			switch (type)
			{
				case 100:
					return "Supplier";
				case 105:
					return "EDI_Info";
				case 110:
					return "Information";
				case 111:
					return "Set of rules";
				case 113:
					return "Block_rules";
				case 115:
					return "Exchange_ID";
				case 117:
					return "Exchange group";
				case 120:
					return "Clearing_group";
				case 150:
					return "Price_type";
				case 200:
					return "Series";
				case 210:
					return "Range";
				case 230:
					return "Basic_handle_orientations";
				case 231:
					return "Front_type_groups";
				case 232:
					return "Specific_handle_orientations";
				case 250:
					return "Variation types";
				case 255:
					return "Variation_family";
				case 260:
					return "Variation";
				case 265:
					return "Combined_Variations";
				case 270:
					return "Variation_test_procedure";
				case 271:
					return "Variation_test_procedure_combinations";
				case 291:
					return "Global_test_procedure";
				case 295:
					return "Standard_proposal";
				case 296:
					return "Standard group";
				case 300:
					return "Finish_group";
				case 311:
					return "Finish_surcharge";
				case 350:
					return "Calculation group";
				case 351:
					return "Ident_number";
				case 360:
					return "Value_added_tax";
				case 400:
					return "Item";
				case 401:
					return "Block_parts";
				case 404:
					return "Assignment_additional_equipment";
				case 405:
					return "Colour_length";
				case 406:
					return "Additional_item";
				case 407:
					return "Surcharge";
				case 408:
					return "Surcharge_block_exchange_type";
				case 409:
					return "Item_test_procedure";
				case 410:
					return "Item_text";
				case 411:
					return "Operation_Item";
				case 420:
					return "Block_Conditions";
				case 421:
					return "Grading_Table";
				case 430:
					return "Assignation_Form_Variation";
				case 445:
					return "Type_key";
				case 450:
					return "Item_price";
				case 460:
					return "Item_surcharge_reduction";
				case 470:
					return "Item_minimum_basic_price";
				case 480:
					return "Block_sale_price";
				case 500:
					return "Item_parameters";
				case 505:
					return "Item_dimensional_drawing_parameter";
				case 510:
					return "Front_division";
				case 520:
					return "Front_appearance";
				case 530:
					return "Handle";
				case 540:
					return "Front_cell";
				case 570:
					return "Front_parameter";
				case 600:
					return "Modelling_graphic_file";
				case 610:
					return "Material_properties";
				case 620:
					return "Connection_points";
				case 630:
					return "Generation";
				case 640:
					return "Front_dummy";
				default:
					// Unlisted types fall back to the number itself, e.g. 999 becomes "999". Such
					// names start with a digit and so still need brackets in SQL.
					return type.ToString(CultureInfo.InvariantCulture);
			}
		}

		/// <summary>
		///     Gets the field with a given ColumnPos.
		///     ColumnPos for record type X corresponds to the "Pos" field for that record type in the JALNETIX Data spec.
		/// </summary>
		public FieldData GetField(int pos)
		{
			// Single throws when no field, or more than one field, has the position.
			return Fields.Single(f => f.ColumnPos == pos);
		}

		/// <summary>
		///     Gets the field with a given field name.
		///     Field names are translated from "Pos" and "Column" in an JALNETIX template file, and this "pos" in addition to
		///     the record type, describe a unique column in the JALNETIX database.
		/// </summary>
		public FieldData GetField(string fieldName)
		{
			// Throws unless the name is unique in this record. ProcessRecord suffixes duplicates
			// to keep it so.
			return Fields.Single(f => f.FieldName == fieldName);
		}

		/// <summary>
		/// One value from a record, with its position, its name and the metadata it matched, if
		/// any.
		/// </summary>
		public class FieldData
		{
			public int ColumnPos;
			public string FieldName;
			public JalnetixSqlDatabaseBuilder.FieldMetadata Metadata;
			public int RecordType;
			public string Value;

			/// <summary>Converts this FieldData to a string, used for "Download Record(s)" in the context menu.</summary>
			public override string ToString()
			{
				return FieldName + ": " + Value;
			}
		}
	}
}
