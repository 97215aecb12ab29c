using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using Telvimex.LC120.Infrastructure.Interface.Configuration;
using Telvimex.LC120.Infrastructure.Interface.Constants;
using Telvimex.LC120.Infrastructure.Interface.DomainModel;
using Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;
using Telvimex.LC120.RunEditor.Interface.RunEditorConfiguration;
using ExperimentDefinition = Telvimex.LC120.RunEditor.Interface.ExperimentDefinition;
using Step = Telvimex.LC120.Infrastructure.Interface.DomainModel.Step;

namespace Telvimex.LC120.RunEditor.DataAdapter {
	/// <summary>
	/// This class handles the data bind between the controllers and the business/entity layer
	/// </summary>
	public class ExperimentDefinitionAdapter {
		/// <summary>
		/// Available domain categories
		/// </summary>
		private readonly List<DimCategory> categories;

		/// <summary>
		/// The thermal cycler run configuration constraints
		/// </summary>
		private readonly RunEditorConstraintConfiguration constraintsConfig;

		/// <summary>
		/// The experiment object to be edited
		/// </summary>
		private readonly DimExperiment experiment;

		/// <summary>
		/// The experiment definition from context configuration (predefined values)
		/// </summary>
		private readonly ExperimentDef experimentDefinition;

		/// <summary>
		/// The predefined thermal profiles
		/// </summary>
		private readonly RunEditorPredefinedThermalProfiles predefinedThermalProfiles;

		/// <summary>
		/// Initializes a new instance of the ExperimentDefinitionAdapter class.
		/// </summary>
		/// <param name="rootExperiment">The root experiment.</param>
		/// <param name="experimentDef">The experiment def.</param>
		/// <param name="availableCategories">The available categories.</param>
		/// <param name="predefinedThermalProfiles">The predefined thermal profiles</param>
		/// <param name="constraintsConfig">The thermal cycler run configuration constraints.</param>
		public ExperimentDefinitionAdapter(DimExperiment rootExperiment, ExperimentDef experimentDef, 
		                                   IEnumerable<DimCategory> availableCategories, 
		                                   RunEditorPredefinedThermalProfiles predefinedThermalProfiles,
		                                   RunEditorConstraintConfiguration constraintsConfig) {
			if (rootExperiment == null) {
				throw new ArgumentNullException("rootExperiment");
			}
			if (experimentDef == null) {
				throw new ArgumentNullException("experimentDef");
			}
			if (availableCategories == null) {
				throw new ArgumentNullException("availableCategories");
			}
			if (predefinedThermalProfiles == null) {
				throw new ArgumentNullException("predefinedThermalProfiles");
			}
			if (constraintsConfig == null) {
				throw new ArgumentNullException("constraintsConfig");
			}
			this.predefinedThermalProfiles = predefinedThermalProfiles;
			this.constraintsConfig = constraintsConfig;
			experiment = rootExperiment;
			experimentDefinition = experimentDef;
			categories = new List<DimCategory>(availableCategories);
		}

		/// <summary>
		/// Loads the experiment definition.
		/// </summary>
		public void LoadExperimentDefinition() {
			// Each run contributes the program of every step in its thermal profile, in step number
			// order (the entity collections keep no order); Distinct keeps one entry per program, so
			// several steps of the same program give a single editor program.
			var programs = experiment.DimRun.SelectMany(run => run.ThermalProfile.Step.OrderBy(step => step.Number), (run, step) => step.ThermalProgram).Distinct().ToArray();
			// With no stored steps the predefined programs already in the definition are kept
			// instead of being replaced by an empty list.
			if (programs.Length > 0) {
				experimentDefinition.Programs = ConvertPrograms(programs);
			}
			var detectionChannels = experiment.FactDetectionFormat.ToArray();
			// Fill missing dye values from the predefined profile before conversion, because
			// ConvertDetectionFormat reads the nullable values with .Value and would throw on
			// null.
			SetDetectionFormatPredefinedValues(detectionChannels);
			experimentDefinition.DetectionFormat = ConvertDetectionFormat(detectionChannels);
			double? volume = experiment.SampleVolume;
			// A null stored volume leaves the predefined volume in place.
			if (volume != null) {
				experimentDefinition.Volume = (decimal)experiment.SampleVolume;
			}
		}

		/// <summary>
		/// Updates the domain model.
		/// </summary>
		public void UpdateDomainModel() {
			// Remove existing steps
			experiment.DimRun.First().ThermalProfile.Step.Clear();

			// Add new steps.
			// NOTE: stepNumber is incremented by reference so that we can't lose track across programs.
			int stepNumber = 1;
			// Program ids are 1-based and assigned in editor order, so stored ids are renumbered
			// on every save.
			int programId = 1;
			foreach (var program in experimentDefinition.Programs) {
				AddProgram(program, ref stepNumber, programId++);
			}

			// Update channel entities
			var dyeNames = experimentDefinition.DetectionFormat.Channels.Select(x => x.Name).ToArray();
			// Collect removals before adding new channels, so channels added in this pass are
			// never matched as removed.
			var removedDyes = experiment.FactDetectionFormat.Where(dyes => !dyeNames.Contains(dyes.DimCategory.Name)).ToArray();

			// Update changed Dyes
			foreach (var channel in experimentDefinition.DetectionFormat.Channels) {
				var current = channel;
				// SingleOrDefault throws if two stored dyes share a category name, so duplicate
				// dyes block the save.
				if (experiment.FactDetectionFormat.SingleOrDefault(x => x.DimCategory.Name == current.Name) == null) {
					experiment.FactDetectionFormat.Add(ConvertChannelToEntity(channel));
				}
			}

			// Remove dyes which aren't available anymore
			foreach (var removedDye in removedDyes) {
				experiment.FactDetectionFormat.Remove(removedDye);
			}
			experiment.SampleVolume = (double)experimentDefinition.Volume;
			// Must run after the add/remove passes: every remaining entity needs a channel of the
			// same name, otherwise Single throws.
			UpdateChannelEntityValues();
		}

		/// <summary>
		/// Adds the given program to the thermal profile
		/// </summary>
		/// <param name="program">The program.</param>
		/// <param name="stepNumber">The step number of the new step (incremented by reference).</param>
		/// <param name="programId">The program id.</param>
		/// <remarks>A program is built of one or more steps an can have an optional repeat (unlimited steps).
		/// Result would be like done in the following example:
		/// NR: 1, Temp:    95°C, Duration: 0:15
		/// NR: 2, Temp:    55°C, Duration: 0:15
		/// NR: 3, Temp:    72°C, Duration: 0:30
		/// NR: 4, GOTO:    NR1,, Repeat:        34</remarks>
		private void AddProgram(Program program, ref int stepNumber, int programId) {
			var thermalProgram = new ThermalProgram {
			                                        	Name = program.Name,
			                                        	CreationDate = DateTime.Now,
			                                        	ThermalProgramId =
			                                        		programId.ToString(CultureInfo.InvariantCulture)
			                                        };
			// The goto step jumps back to the first step of this program, so its number is taken
			// before the steps consume numbers.
			int firstStepId = stepNumber;
			foreach (var step in program.Steps) {
				// The program can consist of several steps.
				thermalProgram.Step.Add(ConvertStep(step, ref stepNumber));
			}

			// If inner cycles are defined we must add a special "Goto" step that points to the previous step.
			if (program.NumberOfCycles > 1) {
			    // Repeat counts extra passes, so NumberOfCycles 35 stores Repeat 34; with one
			    // steps at 1..3 and start 1 the goto is step 4 and the next program starts at 5.
			    var innerCycleStep = new Step {
			    	Number = stepNumber++,
			    	Type = StepType.Goto.ToString(),
			    	GotoCycleNumber = firstStepId,
			    	Repeat = program.NumberOfCycles - 1,
			    	ThermalProfile = experiment.DimRun.First().ThermalProfile,
			    	TouchDown = null
			    };
			    thermalProgram.Step.Add(innerCycleStep);
			}
		}

		/// <summary>
		/// Converts the detection format to entity (dyes).
		/// </summary>
		/// <param name="channel">The channel.</param>
		/// <returns></returns>
		private FactDetectionFormat ConvertChannelToEntity(Channel channel) {
			if (channel == null) {
				return null;
			}
			// Category match is by exact name; First throws if none does.
			var channelEntity = new FactDetectionFormat {
			                                            	DimCategory = categories.First(x => x.Name == channel.Name),
			                                            	DimExperiment = experiment,
			                                            	IntegrationTime = channel.IntegrationTime,
			                                            	MeltFactor = channel.MeltFactor,
			                                            	QuantFactor = channel.QuantFactor
			                                            };
			// Dynamic measuring mode of the detection format: use dynamic integration time,
			// otherwise manual integration time
			if (experimentDefinition.DetectionFormat.MeasuringModeEnum ==
			    ChannelDefinition.MeasuringMod.Dynamic) {
				channelEntity.IsDynamicIntegrationTime = true;
			} else {
				channelEntity.IsDynamicIntegrationTime = false;
			}
			return channelEntity;
		}

		/// <summary>
		/// Converts the entity (dyes) to a detection format.
		/// </summary>
		/// <param name="detectionFormats">Entity formats (dyes).</param>
		/// <returns></returns>
		private ChannelDefinition ConvertDetectionFormat(FactDetectionFormat[] detectionFormats) {
			var channelDefinitions = new List<Channel>();
			ChannelDefinition results = null;
			if (detectionFormats != null && detectionFormats.Length > 0) {
			    // The measuring mode of the whole definition is taken from the first dye only; a
			    // null flag on it throws.
			    results = new ChannelDefinition{MeasuringModeEnum = detectionFormats[0].IsDynamicIntegrationTime.Value ? ChannelDefinition.MeasuringMod.Dynamic : ChannelDefinition.MeasuringMod.Manual};
				foreach (var channelEntity in detectionFormats) {
					channelDefinitions.Add(new Channel {
					                                   	IntegrationTime = channelEntity.IntegrationTime.Value,
					                                   	MeltFactor = channelEntity.MeltFactor.Value,
					                                   	Name = channelEntity.DimCategory.Name,
					                                   	WaveLength = channelEntity.DimCategory.Description,
					                                   	QuantFactor = channelEntity.QuantFactor.Value
					                                   });
				}
				results.Channels = channelDefinitions.ToArray();
			} else {
				// No stored dyes gives an empty channel list in dynamic mode rather than null, so
				// callers can enumerate Channels safely.
				results = new ChannelDefinition{Channels = new Channel[0], MeasuringModeEnum = ChannelDefinition.MeasuringMod.Dynamic};
			}
			return results;
		}

		/// <summary>
		/// Converts the thermal program to a program.
		/// </summary>
		/// <param name="thermalProgram">The thermal program.</param>
		/// <returns></returns>
		private Program ConvertProgram(ThermalProgram thermalProgram) {
			var program = new Program {
			                          	Name = thermalProgram.Name,
			                          	Steps = ConvertSteps(thermalProgram.Step.OrderBy(step => step.Number).ToArray())
			                          };

			// If single program in thermal profile check if inner cycle property exists
			var goToStep = thermalProgram.Step.FirstOrDefault(x => x.Type == StepType.Goto.ToString());
			// Only the first goto step is read; a missing, null or zero repeat means a single
			// cycle, the inverse of AddProgram.
			if (goToStep != null && goToStep.Repeat != null && goToStep.Repeat != 0) {
				program.NumberOfCycles = goToStep.Repeat.Value + 1;
			} else {
				program.NumberOfCycles = 1;
			}
			return program;
		}

		/// <summary>
		/// Converts the thermal programs to programs.
		/// </summary>
		/// <param name="thermalPrograms">The thermal programs.</param>
		/// <returns></returns>
		private Program[] ConvertPrograms(ThermalProgram[] thermalPrograms) {
			var programs = new List<Program>();
			foreach (var thermalProgram in thermalPrograms) {
				programs.Add(ConvertProgram(thermalProgram));
			}
			return programs.ToArray();
		}

		/// <summary>
		/// Converts the step to an entity step.
		/// </summary>
		/// <param name="step">The step.</param>
		/// <param name="stepNumber">The step number.</param>
		/// <returns></returns>
		private Step ConvertStep(ExperimentDefinition.Step step, ref int stepNumber) {
			var thermalStep = new Step {
			                           	Number = stepNumber++,
			                           	CreationDate = DateTime.Now,
			                           	Duration = (double)step.Duration,
			                           	ThermalProfile = experiment.DimRun.First().ThermalProfile,
			                           	Ramp = (double)step.RampRate,
										Temperature = (double)step.TargetTemperature,
			                           	GradientBeginTemperature = (double)step.GradientTempFirstColumn,
			                           	GradientEndTemperature = (double)step.GradientTempLastColumn,
			                           	DimCategory = categories.FirstOrDefault(x => x.Name == step.AcquisitionMode.ToString())
			                           };
			// Mode index 1 is gradient, 2 is touchdown (stored as a standard step with touchdown
			// data), anything else is a plain standard step.
			if (step.StepModeIndex == (int)StepMode.Gradient) // Gradient step
			{
				thermalStep.Type = StepType.Gradient.ToString();
			} else {
				thermalStep.Type = StepType.Standard.ToString();
			}
			if (step.StepModeIndex == (int)StepMode.TouchDown) {
				thermalStep.TouchDown = new TouchDownProperties {
				                                                	Delay = (double)step.Delay,
				                                                	SecondaryTargetTemperature = (double)step.LandingTemperature,
				                                                	TemperatureChange = (double)step.TemperatureChange
				                                                };
			} else {
				thermalStep.TouchDown = null;
			}

			// A dwell step must always include an acquisition interval in seconds
			if (step.AcquisitionMode == AcquisitionMode.Continuous) {
				// The interval is written only for dwell acquisition; for other modes the entity
				// keeps no interval.
				thermalStep.AcquisitionInterval = (double)step.AcquisitionInterval;
			}
			return thermalStep;
		}

		/// <summary>
		/// Converts the thermal steps to steps.
		/// </summary>
		/// <param name="thermalSteps">The thermal steps.</param>
		/// <returns></returns>
		private ExperimentDefinition.Step[] ConvertSteps(Step[] thermalSteps) {
			var steps = new List<ExperimentDefinition.Step>();
			foreach (var thermalStep in thermalSteps) {
				if (thermalStep.Type != StepType.Goto.ToString()) { // The goto step is only internally used
					steps.Add(ConvertStep(thermalStep));
				}
			}
			return steps.ToArray();
		}

		/// <summary>
		/// Converts the thermal ramp step to step.
		/// </summary>
		/// <param name="thermalStep">The thermal step.</param>
		/// <returns></returns>
		private ExperimentDefinition.Step ConvertStep(Step thermalStep) {
			var step = new ExperimentDefinition.Step {
			                                         	Duration = thermalStep.Duration.HasValue ? (decimal)thermalStep.Duration.Value : 0,
			                                         	GradientTempFirstColumn = thermalStep.GradientBeginTemperature.HasValue ? (decimal)thermalStep.GradientBeginTemperature.Value : 0,
			                                         	GradientTempLastColumn = thermalStep.GradientEndTemperature.HasValue ? (decimal)thermalStep.GradientEndTemperature.Value : 0,
			                                         	TargetTemperature = thermalStep.Temperature.HasValue ? (decimal)thermalStep.Temperature.Value : 0
			                                         };
			if (thermalStep.Ramp != null) {
				step.RampRate = (decimal)thermalStep.Ramp.Value;
			} else
				step.RampRate = constraintsConfig.StepMinRampRate;

			if (thermalStep.Type == StepType.Gradient.ToString()) {
				step.StepModeIndex = (int)StepMode.Gradient;
			} else if (thermalStep.Type == StepType.Standard.ToString()) {
				// Touchdown is recognised by attached touchdown properties, mirroring how
				// ConvertStep(step, ref) stores mode index 2.
				if (thermalStep.TouchDown != null) {
					step.StepModeIndex = (int)StepMode.TouchDown;
					step.Delay = (decimal)thermalStep.TouchDown.Delay;
					step.LandingTemperature = (decimal)thermalStep.TouchDown.SecondaryTargetTemperature;
					step.TemperatureChange = (decimal)thermalStep.TouchDown.TemperatureChange;
				} else {
					step.StepModeIndex = (int)StepMode.Standard;
				}
			}
			// An unknown category name leaves the acquisition mode at its default; a step without
			// a category throws here.
			if (Enum.IsDefined(typeof(AcquisitionMode), thermalStep.DimCategory.Name)) {
				step.AcquisitionMode = (AcquisitionMode) Enum.Parse(typeof (AcquisitionMode), thermalStep.DimCategory.Name, true);
				if (step.AcquisitionMode == AcquisitionMode.Continuous && thermalStep.AcquisitionInterval != null) {
					step.AcquisitionInterval = (decimal)thermalStep.AcquisitionInterval.Value;
				}
			}
			return step;
		}

		/// <summary>
		/// Sets the predefined values for detection format entity.
		/// </summary>
		/// <param name="detectionFormat">The detection format (dyes).</param>
		private void SetDetectionFormatPredefinedValues(FactDetectionFormat[] detectionFormat) {
			if (detectionFormat == null || detectionFormat.Length == 0) {
				return;
			}
			foreach (var dye in detectionFormat) {
				// Predefined defaults only fill values that are null, so values already stored are
				// never overwritten.
				var channelDefinition = predefinedThermalProfiles.ChannelDefinition.Channels.FirstOrDefault(x => x.Name == dye.DimCategory.Name);
				if (channelDefinition != null) {
					if (!dye.IsDynamicIntegrationTime.HasValue) {
						dye.IsDynamicIntegrationTime = (predefinedThermalProfiles.ChannelDefinition.MeasuringModeEnum == ChannelDefinition.MeasuringMod.Dynamic);
					}
					if (dye.MeltFactor == null) {
						dye.MeltFactor = channelDefinition.MeltFactor;
					}
					if (dye.QuantFactor == null) {
						dye.QuantFactor = channelDefinition.QuantFactor;
					}
					if (dye.IntegrationTime == null) {
						dye.IntegrationTime = channelDefinition.IntegrationTime;
					}
				}
			}
		}

		/// <summary>
		/// Updates the channel entity values if UI changes occurred.
		/// </summary>
		private void UpdateChannelEntityValues() {
			foreach (var channelEntity in experiment.FactDetectionFormat) {
				var currentChannel = channelEntity;
				// ReSharper disable PossibleUnintendedReferenceComparison;
				Channel channel = experimentDefinition.DetectionFormat.Channels.Single(x => (x.Name == currentChannel.DimCategory.Name));
				// ReSharper restore PossibleUnintendedReferenceComparison;
				if (channelEntity.IntegrationTime != channel.IntegrationTime || channelEntity.IntegrationTime == null) {
					channelEntity.IntegrationTime = channel.IntegrationTime;
				}
				if (channelEntity.MeltFactor != channel.MeltFactor || channelEntity.MeltFactor == null) {
					channelEntity.MeltFactor = channel.MeltFactor;
				}
				if (channelEntity.QuantFactor != channel.QuantFactor || channelEntity.QuantFactor == null) {
					channelEntity.QuantFactor = channel.QuantFactor;
				}
				bool isDynamicIntegrationTime =
					(experimentDefinition.DetectionFormat.MeasuringModeEnum == ChannelDefinition.MeasuringMod.Dynamic);
				// The mode applies to every dye, so all entities are set from the single
				// definition-wide measuring mode.
				if (channelEntity.IsDynamicIntegrationTime != isDynamicIntegrationTime
				    || channelEntity.IsDynamicIntegrationTime == null) {
					channelEntity.IsDynamicIntegrationTime = isDynamicIntegrationTime;
				}
			}
		}
	}
}
