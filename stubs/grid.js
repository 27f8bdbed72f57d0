// Stand-in for the grid component's browser widget (not to be had here): shows a list's rows as a table
// to change, add to and delete from; Save posts the changes as ig_transactions and shows the list that comes back.
function grid(el, listUrl, updateUrl, key) {
  let fields, rows;
  const table = document.createElement('table');
  const original = (r, f) => String(r.old?.[f] ?? '');
  const button = (text, onclick) => Object.assign(document.createElement('button'), { textContent: text, onclick });
  const addRow = r => {
    const tr = table.insertRow();
    r.inputs = fields.map(f => tr.insertCell().appendChild(Object.assign(document.createElement('input'), { value: original(r, f) })));
    tr.insertCell().append(button('Delete', () => { r.deleted = true; tr.remove(); }));
    rows.push(r);
  };
  const show = list => {
    fields = fields || Object.keys(list[0]);
    table.innerHTML = `<tr><th>${fields.join('<th>')}`;
    rows = [];
    list.forEach(old => addRow({ old }));
  };
  const save = () => {
    const transactions = [];
    rows.forEach(r => {
      const row = Object.fromEntries(fields.map((f, i) => [f, r.inputs[i].value]).filter(([f, v]) => v !== original(r, f)));
      if (r.deleted) r.old && transactions.push({ type: 'deleterow', rowId: r.old[key] });
      else if (!r.old) transactions.push({ type: 'newrow', row });
      else if (Object.keys(row).length) transactions.push({ type: 'row', rowId: r.old[key], row });
    });
    fetch(updateUrl, { method: 'POST', body: new URLSearchParams({ ig_transactions: JSON.stringify(transactions) }) }).then(r => r.json()).then(show);
  };
  el.append(table, button('Add row', () => addRow({})), ' ', button('Save', save));
  fetch(listUrl).then(r => r.json()).then(show);
}
