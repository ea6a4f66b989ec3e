/*
 * Holds five branding values as an XML-serializable object and loads one from a file with
 * XmlSerializer. Despite its name, the static serialize method reads rather than writes: it
 * returns null when the file is missing, cannot be opened or fails to deserialize, so callers must
 * check for null.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace TalviVel.Utility
{
	[Serializable]
	public class BrandingInfo
	{
		/// <summary>
		/// XmlSerializer needs this parameterless constructor to create the instance it fills while
		/// reading.
		/// </summary>
		public BrandingInfo()
		{
			
		}

		public BrandingInfo(string companyName, string productName, string serviceName, string portalProductName, bool privateBrand)
		{
			this.companyName = companyName;
			this.productName = productName;
			this.serviceName = serviceName;
			this.portalProductName = portalProductName;
			this.privateBrand = privateBrand;

		}

		string companyName= null;
		/// <summary>
		/// With IsNullable=false, a null value is left out of the XML instead of being written as
		/// an xsi:nil element.
		/// </summary>
		[XmlElement(IsNullable=false)]
		public string CompanyName
		{
			get{return companyName;}
			set{companyName = value;}
		}

		string productName= null;
		[XmlElement(IsNullable=false)]
		public string ProductName
		{
			get{return productName;}
			set{productName = value;}
		}

		string serviceName= null;
		[XmlElement(IsNullable=false)]
		public string ServiceName
		{
			get{return serviceName;}
			set{serviceName = value;}
		}

		string portalProductName= null;
		[XmlElement(IsNullable=false)]
		public string PortalProductName
		{
			get{return portalProductName;}
			set{portalProductName = value;}
		}

		bool privateBrand;
		[XmlElement(IsNullable=false)]
		public bool PrivateBrand
		{
			get{return privateBrand;}
			set{privateBrand = value;}
		}
	
		
		public static BrandingInfo serialize(string file)
		{
			BrandingInfo bi = null;
			System.Xml.Serialization.XmlSerializer s = new XmlSerializer(typeof(BrandingInfo));
			if(File.Exists(file))
			{
				FileStream fs = null;
				try
				{
					fs = File.Open(file, FileMode.Open, FileAccess.Read);
				}
				catch
				{
					// Open failures, such as a locked or unreadable file, are swallowed and
					// reported as null.
					return null;
				}
				try
				{
					// Any deserialization error is ignored and leaves bi null, and the finally
					// block still closes the stream.
					bi = (BrandingInfo) s.Deserialize(fs);
				}
				catch
				{
				}
				finally
				{
					fs.Close();
				}
			}
			return bi;
		}
	}
}
