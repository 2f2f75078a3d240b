/*
 * Keeps a single running instance of the application per user and hands later launches over to it.
 * A named mutex built from the entry assembly's name, version and code base decides who is first.
 * The first instance publishes a remoting object on a loopback TCP channel and saves that
 * channel's URL in the user's application-data registry key. A later launch reads the URL,
 * connects and asks that object to open the file given as the first argument, or just to bring the
 * main window forward. When forwarding throws, the launch starts as the primary instance itself.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

using System.Collections;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Windows.Forms;
using CodeSmith.Engine;
using CodeSmith.Gui;


using Microsoft.Win32;

namespace CodeSmith.Studio
{
	public class EntryPoint
	{
		/// <summary>
		/// Held in a static field for the whole process, so the name stays owned while the main
		/// window runs.
		/// </summary>
		private static Mutex                        m_mutex              = null;
		private static string                       m_runningMutexName   = string.Empty;
		private static string                       m_runningChannelName = string.Empty;
		private static MainForm                     m_form               = null;
		private static string                       m_runningChannelUri  = string.Empty;
		
		static EntryPoint()
		{
			Assembly asm            = Assembly.GetEntryAssembly();
			string   version        = "1.0.0.0";
			string   name           = string.Empty;
			string   codeBase       = string.Empty;

			if (asm != null)
			{
				AssemblyName asmName = asm.GetName();

				if (asmName != null)
				{
					version        = asmName.Version.ToString();
					name           = asmName.Name;
					// Lowercased and trimmed so that launches whose code base differs only in
					// letter case or surrounding spaces compute the same mutex name.
					codeBase       = asmName.EscapedCodeBase.ToLower().Trim();
				}
			}

			m_runningMutexName   = string.Format(@"AssemblyName:{0}Version:{1}CodeBase:{2}", name, version, codeBase);
			// The channel name serves as the remoting object URI and as the registry value name,
			// so forwarding and publishing must derive it the same way.
			m_runningChannelName = m_runningMutexName + "_CHANNEL";
		}
		
		[STAThread]
		public static void Main(string[] args)
		{		
			// This is to automatically report an exception if codesmith crashes
			BugReport.MonitorUnhandledExceptions();

			
			try
			{
				// The mutex is not owned on creation. WaitOne waits one millisecond, so success
				// means no other live instance holds it.
				m_mutex = new Mutex(false, m_runningMutexName);

				if(m_mutex.WaitOne(1, true))
				{
					Process currentProcess = null;
					Process[] processList = null;
					string assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
					try
					{
						currentProcess = Process.GetCurrentProcess();
						// Errors while listing processes are swallowed. The lists then stay null
						// and the duplicate-process check below is skipped.
						processList = Process.GetProcessesByName(assemblyName);
						 
					}
					catch
					{

					}
					if(currentProcess != null && processList != null)
					{
					
						foreach(Process process in processList)
						{
							if (currentProcess.Id!=process.Id)
							{
					
								// Another process with the same name exists. After a one-second
								// pause the mutex is tried again, and the arguments are forwarded
								// only when that second try fails.
								Thread.Sleep(1000);
								if(m_mutex.WaitOne(1, true))
									break;
						
								ForwardToRunningInstance(args);
								break;
							}
						}
					}
			
					RunAsPrimaryInstance(args);
				}
				else
				{
					ForwardToRunningInstance(args);
				}
			}
			catch (CodeSmith.Engine.FeatureNotAllowedException fe)
			{
				// License and feature exceptions raised during startup end in a warning box and
				// exit. Declining the trial exits without a message.
				MessageBox.Show(fe.Message, "CodeSmith Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Application.Exit();
			}
			catch (System.ComponentModel.LicenseException le)
			{
				MessageBox.Show(le.ToString(), "CodeSmith Studio", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Application.Exit();
			}
			catch(CodeSmith.Engine.DidNotAcceptTrialException){Application.Exit();}

					

		}

		/// <summary>
		/// Any exception on this path, such as a missing registry value or an unreachable endpoint,
		/// ends in the catch, and this process becomes the primary instance instead.
		/// </summary>
		internal static void ForwardToRunningInstance(string[] args)
		{
			try
			{
				using (RegistryKey key = Application.UserAppDataRegistry)
				{
					m_runningChannelUri = (string)key.GetValue(m_runningChannelName);
				}

				RemoteAppControl remote			= (RemoteAppControl)RemotingServices.Connect( typeof (RemoteAppControl), m_runningChannelUri);
				// The first argument is combined with the current directory, so a relative path is
				// resolved here before it is sent. A path to a file that does not exist only
				// activates the window.
				if(args.Length > 0 && File.Exists(Path.Combine(Environment.CurrentDirectory, args[0])))
				{
					remote.OpenFile(Path.Combine(Environment.CurrentDirectory, args[0]));
				}
				else
				{
					remote.ActivateMainWindow();
				}
			}
			catch(Exception)
			{
				RunAsPrimaryInstance(args);
			}
			

		}

		/// <summary>
		/// Remoting setup failures are swallowed, so the main window still opens even when later
		/// launches cannot reach this one.
		/// </summary>
		internal static void RunAsPrimaryInstance(string[] args)
		{
			// create remote service
			RemoteAppControl remote       = new RemoteAppControl();

			try
			{
				
				// marshal remote service
				RemotingServices.Marshal(remote, m_runningChannelName);

				// Port 0 lets the system pick a free port, which is why the URL is read back from
				// the channel afterwards instead of being built.
				int port = 0;
			 
				BinaryServerFormatterSinkProvider sinkProvider = new BinaryServerFormatterSinkProvider();
				sinkProvider.TypeFilterLevel = TypeFilterLevel.Low;

		
				IDictionary properties  = new Hashtable(5);
				properties["portName"] ="CSharp Nightly";
				properties["port"]     = port;
				properties["bindTo"]   = System.Net.IPAddress.Loopback.ToString();
				properties["machineName"] = System.Net.IPAddress.Loopback.ToString();
				// The channel binds to the loopback address and is set to reject remote requests,
				// so only processes on this machine can reach it.
				properties["rejectRemoteRequests"] = true;

				// create tcp channel
				TcpChannel serverChannel      = new TcpChannel(properties, null, sinkProvider);
				ChannelServices.RegisterChannel(serverChannel);
				
				// generate unique url
				m_runningChannelUri           = serverChannel.GetUrlsForUri(m_runningChannelName)[0];
				
				// Stores the channel URL under the channel name, which is where
				// ForwardToRunningInstance reads it.
				using (RegistryKey key = Application.UserAppDataRegistry)
				{
					key.SetValue(m_runningChannelName, m_runningChannelUri);
				}

			}
			catch(Exception)
			{

			}
			// start main UI and pass in remote service
			if(args.Length > 0 && File.Exists(Path.Combine(Environment.CurrentDirectory, args[0])))
			{
				m_form = new MainForm(new FileInfo(Path.Combine(Environment.CurrentDirectory, args[0])));
				// The form is attached before Application.Run, so forwarded calls can reach it
				// once the message loop is running.
				if (remote != null)
					remote.SetMainForm(m_form);
				Application.Run(m_form);
			}
			else
			{
				m_form = new MainForm();
				if (remote != null)
					remote.SetMainForm(m_form);
				Application.Run(m_form);
			}
		}
		private delegate void OpenFileDelegate(string path);
		/// <summary>
		/// Receives calls from other instances on remoting threads. SetMainForm must run before
		/// OpenFile or ActivateMainWindow.
		/// </summary>
		private class RemoteAppControl : MarshalByRefObject
		{
			private MainForm m_form      = null;

            
			internal MainForm GetMainForm()
			{
				return m_form;
			}

			internal void SetMainForm(MainForm value)
			{
				m_form = value;
			}

			
			public void OpenFile(string path)
			{
				// BeginInvoke queues the open on the UI thread and returns at once, so the window
				// may be activated before the file has opened.
				if (m_form.InvokeRequired)
				{
					m_form.BeginInvoke(new OpenFileDelegate(m_form.OpenFileByPath), new object[]{path});
				}
				else
				{
					m_form.OpenFileByPath(path);
				}
				
				ActivateWindow(m_form.Handle);
			}
			
			
			public void ActivateMainWindow()
			{
				ActivateWindow(m_form.Handle);
			}

			/// <summary>
			/// A null lease means the object never expires, so the URL saved in the registry stays
			/// valid for as long as this process runs.
			/// </summary>
			public override object InitializeLifetimeService()
			{
				return null;
			}
		}
		
		internal class NativeMethods
		{
			[DllImport("user32")] internal static extern int SendMessage( IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam );
			[DllImport("user32")] internal static extern bool IsIconic( IntPtr hwnd );
			[DllImport("user32")] internal static extern bool IsWindowVisible( IntPtr hwnd );
			[DllImport("user32")] internal static extern int SetForegroundWindow( IntPtr hwnd );
			[DllImport("user32")] internal static extern int BringWindowToTop( IntPtr hwnd );
			[DllImport("user32")]	internal static extern int ShowWindow( IntPtr hwnd,int nCmdShow );
		}
				
		/// <summary>
		/// Shows the window if it is hidden, sends it a message if it is minimized, and then moves
		/// it to the foreground and the top of the z-order.
		/// </summary>
		internal static void ActivateWindow(IntPtr hwnd)
		{
		
			if( !NativeMethods.IsWindowVisible(hwnd) )
			{
				NativeMethods.ShowWindow(hwnd, 5);
			}
			if (NativeMethods.IsIconic(hwnd))
			{
				NativeMethods.SendMessage(hwnd, 0x0112, (IntPtr) 0xF120, (IntPtr) 0);
			}
			
			NativeMethods.SetForegroundWindow(hwnd);
			NativeMethods.BringWindowToTop(hwnd);
		}
	}
}
