/*
 * Loads a comma-separated text resource into a static row/cell array that ReadExcel indexes by
 * column X and row Y; OpenExcel must run first.
 */
using UnityEngine;
public class ExcelRead : MonoBehaviour {
	//用来存储读出来的表格数据
	public  static string[][] AtOpenExcel;
	//开启表格函数
	public static void OpenExcel(string fileName)
	{
	TextAsset bindata= Resources.Load(fileName,typeof(TextAsset)) as TextAsset;
		//读取表格数据
		string[] line= bindata.text.Split (new char[]{'\r'});
		AtOpenExcel=new string[line.Length][];
		for(int i=0;i<line.Length;i++)
		{
			AtOpenExcel[i]=line[i].Split (new char[]{','});
			
			if(i!=0)
			{
				// Splitting on '\r' leaves a leading '\n' on every later row.
				AtOpenExcel[i][0]=AtOpenExcel[i][0].Replace("\n",string.Empty);
			}
		}
		
	}
	//读取表格函数
	public static string ReadExcel(int X,int Y)
	{
		
		
		if(Y>=AtOpenExcel.Length||X>=AtOpenExcel[Y].Length)
		{return string.Empty;}
		
		
		return AtOpenExcel[Y][X];
		
	}
	
}
