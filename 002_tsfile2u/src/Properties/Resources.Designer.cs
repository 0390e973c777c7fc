namespace tsfile2u.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("tsfile2u.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static global::System.Drawing.Icon tsfile2u_server
		{
			get
			{
				object obj = ResourceManager.GetObject("tsfile2u_server", resourceCulture);
				return ((global::System.Drawing.Icon)(obj));
			}
		}

		internal static global::System.Drawing.Icon tsfile2u_server_16
		{
			get
			{
				object obj = ResourceManager.GetObject("tsfile2u_server_16", resourceCulture);
				return ((global::System.Drawing.Icon)(obj));
			}
		}

		internal static global::System.Drawing.Icon tsfile2u_server_send0
		{
			get
			{
				object obj = ResourceManager.GetObject("tsfile2u_server_send0", resourceCulture);
				return ((global::System.Drawing.Icon)(obj));
			}
		}

		internal static global::System.Drawing.Icon tsfile2u_server_send1
		{
			get
			{
				object obj = ResourceManager.GetObject("tsfile2u_server_send1", resourceCulture);
				return ((global::System.Drawing.Icon)(obj));
			}
		}

		internal static global::System.Drawing.Icon tsfile2u_server_send2
		{
			get
			{
				object obj = ResourceManager.GetObject("tsfile2u_server_send2", resourceCulture);
				return ((global::System.Drawing.Icon)(obj));
			}
		}

		internal static global::System.Drawing.Icon tsfile2u_server_send3
		{
			get
			{
				object obj = ResourceManager.GetObject("tsfile2u_server_send3", resourceCulture);
				return ((global::System.Drawing.Icon)(obj));
			}
		}
	}
}
