/*
 * Holds the runtime state of the app host: session, configuration, telemetry, host platform and
 * five read-only lists of pages, routes, filters, rules and items. The constructor gives each list
 * an empty read-only wrapper, creates fresh options and a telemetry sink, and sets the session to
 * its default. Every property has a public getter and an internal setter, so only code in the same
 * assembly can replace these values.
 */
using System;
using System.Collections.Generic;

namespace App.Runtime
{
	public partial class AppHost
	{
		private SessionInfo _sessionState;

		private RuntimeOptions _configuration;

		private TelemetrySink _telemetry;

		private OperatingSystem _hostPlatform;

		private IReadOnlyList<PageRecord> _pages;

		private IReadOnlyList<RouteRule> _routes;

		private IReadOnlyList<TagEntry> _filters;

		private IReadOnlyList<RuleItem> _rules;

		private IReadOnlyList<ItemFilter> _items;

		internal AppHost()
		{
			// A new host starts with empty lists, so enumerating Pages or Rules on it yields no
			// elements rather than throwing.
			_pages = (new List<PageRecord>()).AsReadOnly();
			_routes = (new List<RouteRule>()).AsReadOnly();
			_filters = (new List<TagEntry>()).AsReadOnly();
			_rules = (new List<RuleItem>()).AsReadOnly();
			_items = (new List<ItemFilter>()).AsReadOnly();
			Configuration = (new RuntimeOptions());
			Telemetry = (new TelemetrySink());
			SessionState = default(SessionInfo);
		}

		/// <summary>
		/// The constructor never assigns this, so it stays null until internal code sets it.
		/// </summary>
		public OperatingSystem HostPlatform
		{
			get
			{
				return _hostPlatform;
			}
			internal set
			{
				_hostPlatform = value;
			}
		}

		public SessionInfo SessionState
		{
			get
			{
				return _sessionState;
			}
			internal set
			{
				_sessionState = value;
			}
		}

		public RuntimeOptions Configuration
		{
			get
			{
				return _configuration;
			}
			internal set
			{
				_configuration = value;
			}
		}

		public TelemetrySink Telemetry
		{
			get
			{
				return _telemetry;
			}
			internal set
			{
				_telemetry = value;
			}
		}

		public IReadOnlyList<PageRecord> Pages
		{
			get
			{
				return _pages;
			}
			// The list reference is stored without a copy.
			internal set
			{
				_pages = value;
			}
		}

		public IReadOnlyList<RouteRule> Routes
		{
			get
			{
				return _routes;
			}
			internal set
			{
				_routes = value;
			}
		}

		public IReadOnlyList<TagEntry> Filters
		{
			get
			{
				return _filters;
			}
			internal set
			{
				_filters = value;
			}
		}

		public IReadOnlyList<RuleItem> Rules
		{
			get
			{
				return _rules;
			}
			internal set
			{
				_rules = value;
			}
		}

		public IReadOnlyList<ItemFilter> Items
		{
			get
			{
				return _items;
			}
			internal set
			{
				_items = value;
			}
		}
	}
}
