/*
 * Base for wizard page view models. The model is set through ISupportParameter, and OnModelChanged
 * runs only when the value actually changes. The Show and Allow flags for each button raise change
 * notifications through Set. Navigation and message boxes go through a service container that is
 * created on first use.
 */
using DevExpress.Mvvm;
using ProfiCash.Common.Resources;
using System.ComponentModel;

namespace ProfiCash.ViewModels.Base
{
	public abstract class WizardViewModelBase : PropertyChangedBase, ISupportParameter, ISupportWizardCancelCommand
	{
		bool showNext;
		bool allowNext;
		bool showBack;
		bool allowBack;
		bool showCancel;
		bool allowCancel;
		bool showFinish;
		bool allowFinish;
		private object model;
		IServiceContainer serviceContainer;

		protected WizardViewModelBase()
		{

		}

		#region ISupportParameter

		object ISupportParameter.Parameter
		{
			get { return Model; }
			set { Model = value; }
		}

		#endregion
		// this will be the model of the wizard being given to the first page
		// All the viewmodels of the wizard pages need to have access to this parameter
		public object Model
		{
			get { return model; }
			protected set
			{
				if (Set(ref model, value))
					OnModelChanged();
			}
		}
		protected virtual void OnModelChanged()
		{
		}

		public virtual void OnCancel(CancelEventArgs e)
		{
			// Answering No sets e.Cancel and keeps the wizard open; any other answer lets
			// cancellation go on.
			if (ShowMessage(Captions.Wiz_Cancel_Text, Captions.Wiz_Cancel_Title, MessageButton.YesNo, MessageIcon.Question) == MessageResult.No)
				e.Cancel = true;
		}

		public bool CanCancel { get { return GetCanCancel(); } }
		protected virtual bool GetCanCancel()
		{
			return true;
		}

		public bool ShowNext
		{
			get { return showNext; }
			set { Set(ref showNext, value); }
		}
		public bool ShowBack
		{
			get { return showBack; }
			set { Set(ref showBack, value); }
		}
		public bool ShowCancel
		{
			get { return showCancel; }
			set { Set(ref showCancel, value); }
		}
		public bool ShowFinish
		{
			get { return showFinish; }
			set { Set(ref showFinish, value); }
		}
		public bool AllowNext
		{
			get { return allowNext; }
			set { Set(ref allowNext, value); }
		}
		public bool AllowBack
		{
			get { return allowBack; }
			set { Set(ref allowBack, value); }
		}
		public bool AllowCancel
		{
			get { return allowCancel; }
			set { Set(ref allowCancel, value); }
		}
		public bool AllowFinish
		{
			get { return allowFinish; }
			set { Set(ref allowFinish, value); }
		}

		public void Navigate(string viewType, object param)
		{
			// GetRequiredService throws when no wizard service is registered; this page is passed
			// along with the parameter.
			ServiceContainer.GetRequiredService<IWizardService>().Navigate(viewType, null, param, this);
		}
		public MessageResult ShowMessage(string messageBoxText, string caption, MessageButton button, MessageIcon icon)
		{
			return ServiceContainer.GetService<IMessageBoxService>().ShowMessage(messageBoxText, caption, button, icon);
		}

		protected IServiceContainer ServiceContainer
		{
			get
			{
				// Created with this view model as owner the first time it is needed, then reused.
				if (serviceContainer == null)
					serviceContainer = new ServiceContainer(this);
				return serviceContainer;
			}
		}
		IServiceContainer ISupportServices.ServiceContainer { get { return ServiceContainer; } }
	}
}
