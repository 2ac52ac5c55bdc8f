/*
 * Builds a selectable list of a code class's fields and properties and mirrors it into a dialog
 * view. The constructor extracts the members into a BindingList whose ListChanged event forwards
 * additions to the view, and assigning View later pushes every existing entry at once. When the
 * view raises ChangesAccepted, the presenter stores the checked entries as SelectedDataMembers.
 */
using Comet.Infrastructure;
using EnvDTE;

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

namespace Comet.Presentation
{
	public class ConstructorFromDataMembersPresenter
	{
		IConstructorFromDataMembersView view;

		/// <summary>
		/// Entries are added only through ExtractDataMembers, fields first and then properties.
		/// </summary>
		BindingList<DataMemberPresenter> dataMemberPresenters = 
			new BindingList<DataMemberPresenter>();

		IList<DataMemberPresenter> DataMemberPresenters
		{
			get { return dataMemberPresenters; }
		}

		public IEnumerable<DataMemberPresenter> SelectedDataMembers
		{
			get;
			private set;
		}

		CodeClass codeClass;

		
		public ConstructorFromDataMembersPresenter(CodeClass codeClass)
		{
			if (codeClass == null)
			{
				throw new ArgumentNullException("codeClass");
			}
			this.codeClass = codeClass;
			// Subscribed before extraction so each Add raises ItemAdded; while no view is attached
			// the handler does nothing.
			dataMemberPresenters.ListChanged += DataMemberPresenters_ListChanged;

			// Stays empty until the view accepts changes, so closing the dialog without accepting
			// leaves no selection.
			SelectedDataMembers = Enumerable.Empty<DataMemberPresenter>();
			ExtractDataMembers(codeClass);
		}

		public ConstructorFromDataMembersPresenter(CodeClass codeClass, IConstructorFromDataMembersView view): this(codeClass)
		{
			if (view == null)
			{
				throw new ArgumentNullException("view");
			}

			this.View = view;
			this.View.ChangesAccepted += View_ChangesAccepted;
		}



		void DataMemberPresenters_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			if (View != null)
			{
				if (e.ListChangedType == ListChangedType.ItemAdded)
				{

					View.AddDataMember(DataMemberPresenters[e.NewIndex]);
				} else if (e.ListChangedType == ListChangedType.ItemDeleted)
				{
					View.RemoveDataMember(DataMemberPresenters[e.NewIndex]);
				}
			}
		}

		void View_ChangesAccepted(object source, EventArgs e)
		{
			// This is a deferred LINQ query, so IsSelected is read when the result is enumerated,
			// not here. OrderBy is stable, so members of one kind keep their extraction order.
			SelectedDataMembers = DataMemberPresenters.
				Where(x => x.IsSelected).
				OrderBy(x => x.DataMemberType);
		}

		public IConstructorFromDataMembersView View
		{
			get { return view; }
			set
			{
				if (view == value)
				{
					return;
				}

				if (view != null)
				{
					view.ChangesAccepted -= View_ChangesAccepted;
				}

				view = value;

				if (view != null)
				{
					view.ChangesAccepted += View_ChangesAccepted;
				}
				
				
				// Refills the new view from the current list; the early return above stops the
				// same view from being filled twice.
				UpdateView();
			}
		}

		private void UpdateView()
		{
			if (View != null)
			{

				foreach (DataMemberPresenter presenter in DataMemberPresenters)
				{
					View.AddDataMember(presenter);
				}
			}
		}


		private void ExtractDataMembers(CodeClass codeClass)
		{
			ExtractedDataMembers dataMembers = Comet.Infrastructure.CometUtils.ExtractDataMembers(codeClass);

			
			var fields = dataMembers.Fields;
			var properties = dataMembers.Properties;

			foreach (CodeVariable variable in fields)
			{

					DataMemberPresenters.Add(new DataMemberPresenter(variable));
			}


			foreach (CodeProperty property in properties)
			{

					DataMemberPresenters.Add(new DataMemberPresenter(property));

			}
		}


	}
}
