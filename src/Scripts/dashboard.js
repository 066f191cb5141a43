// Shared by the dashboard pages: asks ProductController's JSON actions and draws each answer
// as a plain table.
function getJson(url) {
    return fetch(url).then(function (response) {
        return response.json();
    });
}

// Calls show with the query of the form's choices ("?SelMonth=3&SelProduct=Phone"), now and
// on each change.
function onChoice(form, show) {
    var load = function () {
        show("?" + new URLSearchParams(new FormData(form)));
    };
    form.onchange = load;
    load();
}

// One row for each item of the answer, one column for each of its members; an empty answer
// leaves the table empty.
function showTable(url, tableId) {
    getJson(url).then(function (rows) {
        var table = document.getElementById(tableId);
        table.innerHTML = "";
        rows.forEach(function (row, index) {
            if (typeof row !== "object") {
                row = { Value: row };
            }
            if (index === 0) {
                addRow(table, "th", Object.keys(row));
            }
            addRow(table, "td", Object.keys(row).map(function (key) {
                return row[key];
            }));
        });
    });
}

function addRow(table, tag, texts) {
    var row = table.insertRow();
    texts.forEach(function (text) {
        var cell = document.createElement(tag);
        cell.textContent = text;
        row.appendChild(cell);
    });
}
