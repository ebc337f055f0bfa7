/*
 * Starts the application's modules in a fixed order and overrides WPF defaults for tooltip
 * duration and fonts. Initialize first records available memory and starts memory logging and
 * monitoring. It then registers shared instances in Workflow, interleaving these registrations
 * with module initialization. It ends by registering the loaded marked hands. OverrideMetadata is
 * separate and changes dependency property defaults for every element of the named types.
 */
#define TRACE
using Common;
using ZenreVex.Common;
using ZenreVex.Database;
using ZenreVex.Database.Services;
using ZenreVex.DataView;
using ZenreVex.Hud;
using ZenreVex.Import;
using ZenreVex.Model;
using ZenreVex.PopupHudEditor;
using ZenreVex.RangeResearch;
using ZenreVex.Replayer;
using ZenreVex.Telemetry;
using HudBase;
using Microsoft.Practices.Prism.Events;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ZenreVex
{
	public class ZenreVexModule
	{
		public void Initialize(IEventAggregator eventAggregator = null)
		{
			// Trace methods are compiled only when TRACE is defined, which the directive above
			// guarantees for this file.
			Trace.Close();

			Telemetric.Main.TrackMetric(TeleMetrics.AvailableMemoryMb, new MemoryProvider().GetAvailableMemoryMb());
			Workflow.RegisterInstance(new MemoryLogger().Start());
			Workflow.RegisterInstance(new MemoryMonitor(new ImportMemoryLimitPolicy(8000f), 10000, LogSessions.Main).Start());
			Workflow.RegisterInstance(new GCNotifier(new GCLogger()));
			// There are two CommonModule types. The global one receives the event aggregator,
			// which may be null. The ZenreVex.Common one runs after the dialog services are
			// registered.
			new global::Common.CommonModule().Initialize(eventAggregator);
			Workflow.RegisterInstance<IMessageDialogService>(new MessageBoxDialogService());
			Workflow.RegisterInstance<IFileDialogs>(new FileDialogs());
			new ZenreVex.Common.CommonModule().Initialize();
			new ModelModule().Initialize();
			new DatabaseModule().Initialize();
			new EditorModule().Initialize();
			new ReplayerModule().Initialize();
			new ImportModule().Initialize();
			new DataViewModule().Initialize();
			new LicenseModule().Initialize();

			Workflow.RegisterInstance<HudBaseController>(new HudBaseController());
			new HudModule().Initialize();

			PacksProvider.CheckUserPacksIds();
			new RangeResearchModule().Init();
			LogSessions.Main.LogString("PacksProvider.UsedPacksIds", PacksProvider.UsedPacksIds?.AggregateToStr(", "));

			Workflow.RegisterInstance<IMarkedHandsProvider>(new MarkedHandsProvider().Load());
		}

		/// <summary>
		/// Calling this twice throws, because WPF accepts only one metadata override per type and
		/// property.
		/// </summary>
		public static void OverrideMetadata()
		{
			//Tooltip never hides with this duration
			ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(DependencyObject), new FrameworkPropertyMetadata(Int32.MaxValue));

			// The pack URI names the obteTia assembly, and the part after "#" selects the Roboto
			// family inside that resource folder.
			var fontFamily = new FontFamily(new Uri("pack://application:,,,/obteTia;component/", UriKind.Absolute), "./Resources/Roboto/#Roboto");
			TextElement.FontFamilyProperty.OverrideMetadata(typeof(TextElement), new FrameworkPropertyMetadata(fontFamily));

			// TextBlock needs its own override because it is not a TextElement.
			TextBlock.FontFamilyProperty.OverrideMetadata(typeof(TextBlock), new FrameworkPropertyMetadata(fontFamily));
		}
	}
}
