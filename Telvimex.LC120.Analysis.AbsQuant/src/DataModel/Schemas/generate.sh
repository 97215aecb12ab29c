#!/bin/sh
# Generates AbsQuantGeneral/AbsQuantGeneral.cs and AbsQuantCalculated/AbsQuantCalculated.cs from
# the module's schemas and the common schemas of Telvimex.LC120.Infrastructure.Common (the ones the
# deserializer lists), with Mono's xsd tool. xsd does not resolve references between files, so the
# bodies of all schemas of one part are merged into one schema under the part's namespace first.
# The enums that stand in files of their own (callType.cs, dataSourceBaseTypeDashStyle.cs, ...) are
# taken out of the generated code.
set -e
cd "$(dirname "$0")"
COMMON=../../../../Telvimex.LC120.Infrastructure.Common/src/AnalysisModel/Schemas
TMP=$(mktemp -d)

merge() { # namespace, output, schema files...
  ns=$1; out=$2; shift 2
  {
    echo '<?xml version="1.0" encoding="utf-8"?>'
    echo "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"$ns\" targetNamespace=\"$ns\" elementFormDefault=\"qualified\">"
    for f in "$@"; do sed -n '/<xs:schema/,/<\/xs:schema>/p' "$f" | sed '1d;$d'; done
    echo '</xs:schema>'
  } > "$out"
}

# drops the types the part does not use (and the ones that have a file of their own) from the generated code
generate() { # merged schema, namespace, output, types to drop...
  xsd "$1" /c /n:"$2" /o:"$TMP" > /dev/null
  src="$TMP/$(basename "$1" .xsd).cs"
  shift 3
  python3 - "$src" "$OUT" "$@" <<'PY'
import re, sys
src, out, drop = sys.argv[1], sys.argv[2], sys.argv[3:]
text = open(src).read().replace('\r', '').rstrip()
assert text.endswith('}')
# one block per type, each starting with its "/// <remarks/>" line at type level; the last '}' closes the namespace
blocks = re.split(r'\n(?=    /// <remarks/>\n)', text[:-1].rstrip())
kept = [b for b in blocks if not any(re.search(r'public (enum|(abstract )?partial class) %s\b' % d, b) for d in drop)]
result = '\n'.join(kept) + '\n}\n'
open(out, 'w').write(result)
PY
}

merge http://www.telvimex.ch/LC96AbsQuantGeneralDataModel "$TMP/AbsQuantGeneral.xsd" \
  AbsQuantDataModelGeneral.xsd AbsQuantDataSourceGeneral.xsd AbsQuantGeneSettingsGeneral.xsd \
  AbsQuantSettingsGeneral.xsd AbsQuantStatisticalRowGeneral.xsd Base/General/*.xsd \
  $COMMON/General/*.xsd $COMMON/CommonTypes.xsd $COMMON/LayoutUserConfiguration.xsd $COMMON/StatisticalRowBase.xsd
OUT=AbsQuantGeneral/AbsQuantGeneral.cs
generate "$TMP/AbsQuantGeneral.xsd" Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantGeneral "$OUT" \
  doublePointType standardPointType callType dataSourceBaseTypeDashStyle heatMapUserSettingsSelectedHeatMapType layoutConfigurationTypeNumberOfShownViews

merge http://www.telvimex.ch/LC96AbsQuantCalculatedDataModel "$TMP/AbsQuantCalculated.xsd" \
  AbsQuantDataModelCalculated.xsd AbsQuantDataSourceCalculated.xsd AbsQuantGeneSettingsCalculated.xsd \
  AbsQuantSettingsCalculated.xsd AbsQuantStatisticalRowCalculated.xsd Base/Calculated/*.xsd \
  $COMMON/Calculated/*.xsd $COMMON/CommonTypes.xsd $COMMON/StatisticalRowBase.xsd
OUT=AbsQuantCalculated/AbsQuantCalculated.cs
generate "$TMP/AbsQuantCalculated.xsd" Telvimex.LC120.Analysis.AbsQuant.DataModel.Schemas.AbsQuantCalculated "$OUT" \
  callType

rm -r "$TMP"
