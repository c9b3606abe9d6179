/*
 * Round-trips a sample object through BSON. The object is serialized into a memory stream and the
 * bytes are logged as Base64; a new stream is then opened over those bytes, the object is
 * deserialized from it, and its string value is logged.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System.IO;
using System;

namespace RenleRa.Json.Examples
{
	public class JNBsonSample
	{
		public JNBsonSample()
		{}

		/// <summary>
		/// Run the Bson sample
		/// </summary>
		public void Sample()
		{
			var simpleObject = new JNSimpleObjectModel
			{
				IntValue = 5,
				FloatValue = 4.98f,
				StringValue = "Simple Object",
				IntList = new List<int> { 4,7,25,34 },
				ObjectType = JNObjectType.BaseClass,
			};

			// Starts empty so that data is definitely assigned, then is replaced by the stream's
			// bytes inside the first block.
			var data = new byte[]{};

			// Data to save a Bson object
			using(var memoryStream = new MemoryStream())
			{
				using(var writer = new BsonWriter(memoryStream))
				{
					var serializer = new JsonSerializer();
					serializer.Serialize(writer, simpleObject);
				}

				// ToArray runs only after the writer's using block has ended, so the bytes are
				// copied once writing has finished.
				data = memoryStream.ToArray();

				// This is added to show the data can be converted to a string
				var displayableData = Convert.ToBase64String(data);
				Debug.Log(displayableData);
			}

			JNSimpleObjectModel parsedObject;

			// Read the object back from the data we got above
			using(var memoryStream = new MemoryStream(data))
			{
				using(var reader = new BsonReader(memoryStream))
				{
					var serializer = new JsonSerializer();
					// A separate serializer reads the data back, which shows that the bytes alone
					// are enough to rebuild the object.
					parsedObject = serializer.Deserialize<JNSimpleObjectModel>(reader);
				}
			}

			// This is only here to show a string value from the object above
			if(parsedObject != null)
				Debug.Log(parsedObject.StringValue);
		}
	}
}
