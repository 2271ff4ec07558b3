using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using CatalogueBasedPricing;
using GeneralUserInterfaceComponents.Helpers;
using Microsoft.SqlServer.Management.Smo;

namespace MelsaRex.SqlServer
{
	/// <summary>Helper class for SqlServerConnector for building a relational database from an JALNETIX schema.</summary>
	internal class JalnetixSqlDatabaseBuilder
	{
		private readonly string _templateSchemaPath;
		private readonly List<FieldMetadata> _fieldsMetadata = new List<FieldMetadata>();

		public JalnetixSqlDatabaseBuilder(string templateSchemaPath)
		{
			_templateSchemaPath = templateSchemaPath;
		}

		/// <summary>Reads a CSV file with "Record Type..." in the first column to populate
		///     the local list of FieldMetadata objects.</summary>
		public void ReadCsvSchema(IBackgroundWorkerProgressHandler progressHandler = null)
		{
			// Load all lines from the CSV into a list.
			List<string> lines;
			try
			{
				if (progressHandler != null)
					lines = BackgroundFileReader.ReadFile(_templateSchemaPath, progressHandler);
				else
				{
					var sr = new StreamReader(_templateSchemaPath, Encoding.Default);
					var s = sr.ReadToEnd();
					sr.Close();
					lines = s.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList();
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(
					"Error - could not read \"" +
					_templateSchemaPath +
					"\":" +
					Environment.NewLine +
					e.Message);
				return;
			}

			// Convert each line to a List<string> of values using the CSV comma delimiter.
			char[] csvDelimiter = { ',' };
			var dataRows = lines.Select(line => line.Replace("\"", "").Split(csvDelimiter).ToList()).ToList();
			// Remove the first line, which contains headings.
			dataRows.RemoveAt(0);
			// Store each field row as a FieldMetadata and add it to the metadata list.
			for (var i = 0; i < dataRows.Count;)
			{
				var dataRow = dataRows[i];
				var wd = dataRow[0];
				if (!wd.StartsWith("Record Type"))
				{
					MessageBox.Show(
						$"Error: expected 'Record Type...' but got {wd} at line {i}.");
					return;
				}

				// Extract the type number.
				var recordType = wd.Split(' ')[2];
				dataRow = dataRows[++i];
				// Loop until we encounter another "Record Type" line or reach the end.
				while (i < dataRows.Count && !dataRow[0].StartsWith("Record Type"))
				{
					var pos = dataRow[0];
					var columnNumber = dataRow[1];
					var fieldNameGerman = dataRow[2];
					var fieldNameEnglish = dataRow[3];
					var omb = dataRow[4];
					var maxFieldLength = dataRow[5];
					var dataType = dataRow[6];
					var rangeOfValues = dataRow[7];
					dataRow = dataRows[++i];
					var keyString = dataRow[1].Replace("[", "").Replace("]", "");
					while (dataRow[0].Length == 0)
					{
						// Some fields are split onto multiple lines,
						// (for example, those containing a newline such as a bullet-pointed list).
						// For each subsequent dataRow line, we append a newline and the string in the column
						// to the final column string.
						// (This may seem a bit odd, given that the first line is blank in all cases,
						// so the final output always starts with a newline.
						// The more correct way would be to check the Pos column for the continuation lines
						// and append only continuation strings with the Pos, then the column content.
						// But this doesn't affect XML output (and therefore import into JALNETIX C-Data Import),
						// and makes a little bit of difference when displaying in the catalogue browser,
						// so it's really only important for exporting the JALNETIX schema as a CSV file.)
						if (dataRow[3].Length != 0) fieldNameEnglish = fieldNameEnglish + " " + dataRow[3];
						if (dataRow[4].Length != 0) omb = omb + " " + dataRow[4];
						if (dataRow[5].Length != 0) maxFieldLength = maxFieldLength + " " + dataRow[5];
						if (dataRow[6].Length != 0)
						{
							// Clean up incorrectly parsed points.
							var dataTypeTailLength = dataType.Length >= 3 ? dataType.Substring(dataType.Length - 3, 1) : "";
							if (dataType.EndsWith("-") && dataTypeTailLength != " " && dataTypeTailLength != "[")
								dataType = dataType.Substring(0, dataType.Length - 1);
							dataType += dataRow[6];
						}

						if (dataRow[7].Length != 0) rangeOfValues = rangeOfValues + Environment.NewLine + dataRow[7];
						if (i >= (dataRows.Count - 1))
						{
							i = dataRows.Count;
							break;
						}

						dataRow = dataRows[++i];
					}

					var metadata = new FieldMetadata(
						recordType,
						pos,
						fieldNameGerman,
						columnNumber,
						keyString,
						fieldNameEnglish,
						omb,
						maxFieldLength,
						dataType,
						rangeOfValues);
					_fieldsMetadata.Add(metadata);
				}
			}
		}

		public void ReadXmlSchema()
		{
			var xDoc = new XmlDocument();
			xDoc.Load(_templateSchemaPath);

			var nsmgr = new XmlNamespaceManager(xDoc.NameTable);
			nsmgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
			var xNodes = xDoc.SelectNodes("//xs:element", nsmgr);
			if (xNodes == null)
			{
				return;
			}

			foreach (XmlElement node in xNodes)
			{
				var type = node.GetAttribute("name");
				var annotation = node.SelectNodes("xs:annotation/xs:documentation", nsmgr)?[0];
				if (annotation != null)
				{
					var content = annotation.InnerText.Split(new[] { "--" }, StringSplitOptions.None);
					var posList = content[0];
					if (posList == "" || posList == "1000") continue;
					var germanNames = content[1];
					var englishNames = content[2];
					FieldMetadata m;
					if (posList.Contains("/"))
					{
						var posL = posList.Split('/');
						if (germanNames.Contains("/"))
						{
							var germanNamesL = germanNames.Split('/');
							for (var ni = 0; ni < posL.Length; ni++)
							{
								m = new FieldMetadata(
									posL[ni],
									germanNamesL[ni],
									"",
									englishNames + ni,
									type + ni,
									"",
									"",
									"",
									"",
									"");
								_fieldsMetadata.Add(m);
							}
						}
						else
						{
							for (var ni = 0; ni < posL.Length; ni++)
							{
								m = new FieldMetadata(
									posL[ni],
									germanNames,
									"",
									englishNames + ni,
									type + ni,
									"",
									"",
									"",
									"",
									"");
								_fieldsMetadata.Add(m);
							}
						}
					}
					else if (germanNames.Contains("/"))
					{
						var germanNamesL = germanNames.Split('/');
						for (var ni = 0; ni < germanNamesL.Length; ni++)
						{
							m = new FieldMetadata(posList, germanNamesL[ni], "", englishNames + ni, type + ni,
								"", "", "", "", "");
							_fieldsMetadata.Add(m);
						}
					}
					else
					{
						m = new FieldMetadata(posList, germanNames, "", englishNames, type, "", "", "", "", "");
						_fieldsMetadata.Add(m);
					}
				}
			}
		}

		/// <summary>Prepares the database for the JALNETIX schema, then adds the SQL data.</summary>
		public void BuildDatabase(
			DatabaseConnectionPool databaseConnectionPool,
			SqlServerConnector sqlServerConnector,
			List<SqlBuildRecord> records,
			IBackgroundWorkerProgressHandler progressHandler)
		{
			progressHandler.SplitCurrentTask(0.57M, 46.74M, 1.41M);
			ConfigureJalnetixSchemaInSqlDb(databaseConnectionPool, progressHandler);
			progressHandler.NextSubTask();
			AddSqlData(
				sqlServerConnector,
				databaseConnectionPool.DatabaseName,
				records,
				progressHandler);
			progressHandler.NextSubTask();
			AddSqlIndexes(databaseConnectionPool, progressHandler);
		}

		/// <summary>Adds a table for each unique type number in the schema template.</summary>
		private void ConfigureJalnetixSchemaInSqlDb(DatabaseConnectionPool databaseConnectionPool, IBackgroundWorkerProgressHandler progressHandler)
		{
			// Get a list of unique types.
			var types = new HashSet<int>();
			foreach (var record in _fieldsMetadata) types.Add(record.RecordType);
			progressHandler.SetProgressTotal(types.Count);

			foreach (var type in types)
			{
				if (progressHandler.ProcessAnyCancelRequests()) return;
				var table = databaseConnectionPool.CreateTable(
					SqlBuildRecord.GetTypeString(type));
				var metadataFields =
					_fieldsMetadata.Where(field => field.RecordType == type).ToArray();
				// Add a column for every field in the schema.
				for (var j = 1; j < metadataFields.Length; j++)
				{
					var field = metadataFields[j];
					var fieldName = field.FieldNameEnglish;
					var column = new Column(
						table,
						fieldName,
						DataType.NVarChar(field.MaxFieldLength))
					{ Nullable = false };
					table.Columns.Add(column);
				}

				table.Create();
				progressHandler.IncrementProgress();
			}
		}

		/// <summary>Add index.</summary>
		private void AddSqlIndexes(
			DatabaseConnectionPool databaseConnectionPool,
			IBackgroundWorkerProgressHandler progressHandler)
		{
			// Get a list of unique types.
			var types = new HashSet<int>();
			foreach (var record in _fieldsMetadata) types.Add(record.RecordType);
			progressHandler.SetProgressTotal(types.Count);

			foreach (var type in types)
			{
				if (progressHandler.ProcessAnyCancelRequests()) return;
				var table = databaseConnectionPool.GetTable(SqlBuildRecord.GetTypeString(type));
				var primaryKey = new Index(table, "idx_" + SqlBuildRecord.GetTypeString(type))
				{ IndexKeyType = IndexKeyType.DriPrimaryKey };
				var metadataFields =
					_fieldsMetadata.Where(field => field.RecordType == type).ToArray();
				foreach (var field in metadataFields
					.Where(f => f.IsKey))
				{
					var indexedField = new IndexedColumn(primaryKey, field.FieldNameEnglish);
					primaryKey.IndexedColumns.Add(indexedField);
				}

				if (primaryKey.IndexedColumns.Count > 0)
				{
					try
					{
						primaryKey.Create();
					}
					catch (FailedOperationException ex)
					{
						DisplayExceptionDetails(
							ex,
							"Cannot define primary key in table " + table.Name);
					}

					progressHandler.IncrementProgress();
				}
			}
		}

		private static void AddSqlData(
			SqlServerConnector sqlServerConnector,
			string databaseName,
			List<SqlBuildRecord> records,
			IBackgroundWorkerProgressHandler progressHandler)
		{
			progressHandler.SplitCurrentTask(5, 95);
			// Add comma-delimited inserts to a collection that we will split up into chunks later.
			progressHandler.SetProgressTotal(records.Count);
			var queries = new List<string>();
			Parallel.ForEach(
				records,
				(record, loopState) =>
				{
					if (progressHandler.ProcessAnyCancelRequests()) loopState.Stop(); // Cancel Point 1
					var typeString = SqlBuildRecord.GetTypeString(record.Type);
					var query = new StringBuilder();
					query.Append("INSERT INTO [" + typeString + "] VALUES (");
					for (var i = 0; i < record.Fields.Count; i++)
					{
						var field = record.Fields[i];
						if (i > 0) query.Append(", ");
						// 'Escape' apostrophes in the string, ready for SQL insertion.
						var s = field.Value;
						s = s.Replace("'", "''");
						query.Append("'" + s + "'");
					}

					query.Append(");");
					lock (queries) queries.Add(query.ToString());
					progressHandler.IncrementProgress();
				});
			// Commit INSERTs to SQL database in multi-threaded fashion.
			// We could just use the default thread count and submit each query individually,
			// but we found 1000 queries per batch to be the sweet spot.
			// Run a multithreaded loop 2 times.
			progressHandler.NextSubTask(queries.Count);
			DatabaseConnectionPool databaseConnectionPool = null;
			try
			{
				databaseConnectionPool = sqlServerConnector.ConnectToSqlDatabase(databaseName);
			}
			catch (SqlServerManagerException)
			{ }
			if (databaseConnectionPool == null) return;
			Parallel.For(
				0,
				2,
				(threadNum, loopstate) =>
				{
					// Get which chunk of the range this thread is currently assigned to.
					var low = threadNum * queries.Count / 2;
					var high = (threadNum + 1) * queries.Count / 2;
					// Split the chunk into a set of smaller sub-chunks of a maximum of 1000 queries.
					// This is because the number of characters in a SQL command is limited, so
					// combining them up to an unknown limit is detrimental for importing speed.
					for (var i = low; i < high; i += 1000)
					{
						if (progressHandler.ProcessAnyCancelRequests()) break;
						var queryStringBuilder = new StringBuilder("");
						var subhigh = Math.Min(i + 1000, high);
						for (var j = i; j < subhigh; j++) queryStringBuilder.Append(queries[j] + Environment.NewLine);
						if (progressHandler.ProcessAnyCancelRequests()) break;
						var queryString = queryStringBuilder.ToString();
						// "conn.ExecuteNonQuery(v)" where v=2 commits the transaction twice,
						// which would eat up unnecessary processing time.
						// (Note: it only commits twice because this is in a parallel loop.
						// If the parallel loop used 1 thread at a time, it would only commit once.)
						try
						{
							databaseConnectionPool.RunSqlQueryWithSingleTableResult(queryString);
						}
						catch (FailedOperationException e)
						{
							DisplayExceptionDetails(e, "SQL Transaction Error");
							break;
						}

						progressHandler.IncrementProgress(1000);
					}
				});
			databaseConnectionPool.Disconnect();
		}

		/// <summary>Processes one row of raw CSV data (a list of string values) into an SqlBuildRecord.</summary>
		private SqlBuildRecord ProcessRecord(
			List<string> dataRow,
			out List<FieldMetadata> metadataForUnexpectedFields)
		{
			metadataForUnexpectedFields = new List<FieldMetadata>();
			// For each record, convert each element into an SqlBuildRecord.FieldData.
			var recordType = int.Parse(dataRow[0]);
			var fieldsMetadata = _fieldsMetadata
				.FindAll(tl => tl.RecordType == recordType).ToArray();
			var record = new SqlBuildRecord { Type = recordType };
			for (var columnIndex = 1; columnIndex < dataRow.Count; columnIndex++)
			{
				var i1 = columnIndex;
				var fieldName = "pos " + (i1 + 1);
				var value = dataRow[columnIndex].Trim();
				var field = new SqlBuildRecord.FieldData
				{
					Value = value,
					RecordType = recordType,
					ColumnPos = i1 + 1
				};
				FieldMetadata metadata = null;
				var metadataFound = fieldsMetadata.Where(t => t.ColumnPos == i1 + 1)
					.ToArray();
				if (metadataFound.Length == 1)
				{
					metadata = metadataFound.Single();
				}
				else if (!metadataFound.Any())
				{
					metadata = new FieldMetadata(
						recordType.ToString(CultureInfo.InvariantCulture),
						(columnIndex + 1).ToString(CultureInfo.InvariantCulture),
						"0",
						"pos" + (columnIndex + 1),
						"pos" + (columnIndex + 1),
						"O",
						"50",
						"C",
						"",
						"Unknown data");
					metadataForUnexpectedFields.Add(metadata);
				}

				if (metadata != null)
				{
					field.Metadata = metadata;
					fieldName = metadata.FieldNameEnglish;
				}

				if (record.Fields.Count(f => f.FieldName == fieldName) > 0)
					fieldName = fieldName + " [pos " + (i1 + 1) + "]";
				field.FieldName = fieldName;
				record.Fields.Add(field);
			}

			return record;
		}

		/// <summary>Reads a raw CSV file that represents a complete JALNETIX database, containing lines with
		///     different "record types", and processes each of those lines into a separate
		///     line in the Records list.
		/// </summary>
		/// <param name="rawCsvData">The lines from an imported CSV file, as lists of strings in cells.</param>
		/// <param name="progressHandler"></param>
		/// <param name="report">A report of suspected problems for the user to look at.</param>
		public List<SqlBuildRecord> ProcessRawCsvData(
			List<List<string>> rawCsvData,
			IBackgroundWorkerProgressHandler progressHandler,
			out List<string> report)
		{
			report = new List<string>();
			var records = new List<SqlBuildRecord>();
			progressHandler.SetProgressTotal(rawCsvData.Count);
			// Split up processing into multiple threads since it might be a large file.
			var index = 0;
			var metadataForUnexpectedFieldsBag = new ConcurrentBag<List<FieldMetadata>>();
			Parallel.For(0, Environment.ProcessorCount, cpu =>
			{
				while (true)
				{
					if (progressHandler.ProcessAnyCancelRequests()) break;
					int i;
					lock (progressHandler)
					{
						if (index >= rawCsvData.Count) break;
						i = index++;
						progressHandler.IncrementProgress();
					}

					var record = ProcessRecord(rawCsvData[i], out var metadataForUnexpectedFields);
					if (metadataForUnexpectedFields.Count > 0)
						metadataForUnexpectedFieldsBag.Add(metadataForUnexpectedFields);
					// Lock records with a mutex because it may be altered by multiple threads.
					lock (records) records.Add(record);
				}
			});
			// Add new entries to _fieldsMetadata that we found when processing this CSV file.
			// This is so that we can display them in orange in the search results,
			// which allows the user to update their template CSV or XML with these if they wish.
			foreach (var metadataForUnexpectedFields in metadataForUnexpectedFieldsBag)
			{
				foreach (var template in metadataForUnexpectedFields)
					// Check to see if an entry with the same record type is already in the list, and
					// only append the new entry if not.
					if (!_fieldsMetadata.Any(
						t => t.RecordType == template.RecordType && t.ColumnPos == template.ColumnPos))
					{
						var line = "Record Type = " + template.RecordType +
							", Column Position = " + template.ColumnPos;
						report.Add(line);
						_fieldsMetadata.Add(template);
					}
			}

			return records;
		}

		private static void DisplayExceptionDetails(Exception ex, string title)
		{
			var s = "";
			while (ex != null)
			{
				s = s + ex.Message + Environment.NewLine;
				ex = ex.InnerException;
			}

			MessageBox.Show(s, title);
		}


		public class FieldMetadata
		{
			public readonly int RecordType;
			public readonly int ColumnPos;
			public readonly bool IsKey;
			public readonly string FieldNameGerman;
			public readonly string FieldNameEnglish;
			public readonly char Omb;
			public readonly int MaxFieldLength;
			public readonly string DataType;
			public readonly string RangeOfValues;
			public readonly string Explanation;

			public FieldMetadata(
				string col1,
				string col2,
				string col3,
				string col4,
				string col5,
				string col6,
				string col7,
				string col8,
				string col9,
				string col10)
			{
				RecordType = int.Parse(col1);
				ColumnPos = int.Parse(col2);
				IsKey = col3 == "1";
				FieldNameGerman = col4;
				FieldNameEnglish = col5;
				if (col6.Length >= 1) Omb = col6[0];
				if (col7.Length >= 1) MaxFieldLength = int.Parse(col7);
				if (col8.Length >= 1) DataType = col8;
				RangeOfValues = col9;
				Explanation = col10;
			}
		}
	}
}
