/*
 * Loads text assets from Resources and converts between JSON text and typed objects with JsonFx; a
 * missing resource yields null, so reading its text throws.
 */
using UnityEngine;

public class JsonUtils{
	public JsonUtils()
	{
	
	}


	public static T ParserDataFromTxtFile<T>(string from_file_txt)
	{

        TextAsset txt_file_data = Resources.Load(from_file_txt, typeof(TextAsset)) as TextAsset;

        // The whole file text is parsed as a single JSON value of type T.
        return JsonFx.Json.JsonReader.Deserialize <T>(txt_file_data.text);
	}

    public static string ExportDataString<T>(T inputDataObj)
    {
        return JsonFx.Json.JsonWriter.Serialize(inputDataObj);
    }

    public static T ParserDataFromJsonString<T>(string json)
    {
        return JsonFx.Json.JsonReader.Deserialize<T>(json);
    }

    public static string ParserContentDataToText(string txtFile)
    {
        TextAsset txt_file_data = Resources.Load(txtFile, typeof(TextAsset)) as TextAsset;
        return txt_file_data.text;
    }

}
