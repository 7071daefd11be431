/*
 * Loads stage layouts from Def/StageData.xml into a static list built on first use. Each stage
 * element becomes a StageData, and each of its yu children becomes a Data with an enum type and x
 * and y coordinates. The Stagedatas getter runs init only while the list is null, so the file is
 * read once and later calls share one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ChikenRace.Def
{
	public class Data
	{
		public YukkuriType type;
		public double x;
		public double y;
	}
	
	public class StageData
	{
		static public List<StageData> stagedatas;
		public List<Data> data;
		
		static void init()
		{
			using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create("Def/StageData.xml"))
            {
                XElement bbs = XElement.Load(reader);
                var stages =
                    from el in bbs.Elements("stage")
                    select new StageData
                    {
                        data =
                                    (from datas in el.Elements("yu")
                                    select new Data
                                    {
										// Type names match case-insensitively; an unknown name or
										// a missing type, x or y attribute throws out of init,
										// leaving the list null.
										type = (YukkuriType)Enum.Parse(typeof(YukkuriType), (string)datas.Attribute("type"), true),
                                        x = (double)datas.Attribute("x"),
                                        y = (double)datas.Attribute("y")
                                    }).ToList()
                    };
                stagedatas = stages.ToList();
            }
			
		}
		
		static public List<StageData> Stagedatas
		{
			get
			{
				if (stagedatas == null)
				{
					init();
				}
				return stagedatas;
			}
		}
	}
}
